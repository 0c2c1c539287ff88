/*
 * Queues notification texts with a flag, then on Notify turns each one into a row stacked under
 * earlier rows and slides the grid up to show them, playing a sound. The panel's clip range is
 * sized to the screen height, and FixedUpdate eases the grid toward its target. Hide and Show move
 * the grid off screen and back.
 */
using UnityEngine;

public class NotificationMan : MonoBehaviour
{
	private GameObject notificationPref;
	
	private float notifHeight;
	
	private UIPanel myPanel;
	
	private Transform childGrid;
	
	private bool moveGrid;
	
	private float movingSpeed;
	
	private Vector3 moveTo;
	
	private System.Collections.Generic.List<string> notifications;
	
	private System.Collections.Generic.List<bool> typeOfNotif;
	
	private int notificationsNum;
	
	private void Start()
	{
		this.notifications=new System.Collections.Generic.List<string>();
		this.typeOfNotif = new System.Collections.Generic.List<bool>();
		this.notifHeight=50;
		this.notificationPref=(GameObject)Resources.Load("PopUps/Notification");
		this.myPanel=base.GetComponent<UIPanel>();
		Vector4 tmpClipRange = this.myPanel.clipRange;
		// Clips to the full screen height, centred half a screen up from this object.
		tmpClipRange.w=GameManager.Instance.GuiMan.nguiScreenBorders.y;
		tmpClipRange.y=GameManager.Instance.GuiMan.nguiScreenBorders.y/2;
		this.myPanel.clipRange=tmpClipRange;
		// Parks the panel 50 units below the screen height.
		base.transform.localPosition=new Vector3(base.transform.localPosition.x, -GameManager.Instance.GuiMan.nguiScreenBorders.y-50, 0);
		this.childGrid=base.transform.FindChild("NotificationGrid");
	}
	
	public void AddNotification(string tmpNot, bool type)
	{
		this.notifications.Add(tmpNot);
		this.typeOfNotif.Add(type);
	}
	
	/// <summary>
	/// Nothing happens if the queue is empty. The row count keeps growing across calls until
	/// HideNotiMan resets it.
	/// </summary>
	public void Notify()
	{
		if(this.notifications.Count>0)
		{
			int tmpCount=this.notifications.Count;
			for(int i=0; i<tmpCount; i++)
			{
				GameObject tmpNotification=(GameObject)UnityEngine.Object.Instantiate(this.notificationPref);
				tmpNotification.transform.parent=this.childGrid;
				tmpNotification.transform.localScale = Vector3.one;
				(tmpNotification.transform.FindChild("Label").GetComponent<UILabel>() as UILabel).text=this.notifications[i];
				if(this.typeOfNotif[i])
				{
					(tmpNotification.transform.FindChild("Background").GetComponent<UISprite>() as UISprite).spriteName+="!";
				}
				// New rows continue below the old ones. For example, with 2 rows already shown and
				// 3 queued, they go to y -100, -150 and -200, the count becomes 5, and the grid
				// target is y 250.
				tmpNotification.transform.localPosition=new Vector3(0, -this.notifHeight*(this.notificationsNum+i), 0);
			}
			this.notificationsNum+=this.notifications.Count;
			this.moveGrid=true;
			this.moveTo=new Vector3(0, this.notifHeight*this.notificationsNum, 0);
			this.notifications.Clear();
			this.typeOfNotif.Clear();
			GameManager.Instance.Dj.PlayNotifSound();
		}
	}
	
	public void HideNotiMan()
	{
		this.moveGrid=false;
		this.childGrid.localPosition = new Vector3(1000, 0, 0);
		// Resets the count so the next batch starts at the top again, and removes the rows already made.
		this.notificationsNum=0;
		foreach(Transform row in this.childGrid) Destroy(row.gameObject);
	}
	
	public void ShowNotiMan()
	{
		this.childGrid.localPosition = Vector3.zero;
	}
	
	private void FixedUpdate()
	{
		if(this.moveGrid)
		{
			// Speed is the remaining distance divided by 0.1, so each fixed step covers
			// fixedDeltaTime / 0.1 of the gap. At 0.02 s that is 20 percent per step, which gives
			// an ease-out.
			this.movingSpeed=Vector3.Distance(this.childGrid.localPosition, this.moveTo)/0.1f;
			this.childGrid.localPosition = Vector3.MoveTowards(this.childGrid.localPosition, this.moveTo, movingSpeed*Time.fixedDeltaTime);
			// Stops once the grid is within 0.00005 of the target height, or above it.
			if((this.moveTo.y-this.childGrid.localPosition.y)<=0.00005f) 
			{
				this.moveGrid=false;
			}
		}
	}
}
