/*
 * Plain class that shares a high score through the FB SDK, logging in first when needed and
 * repeating the share from the login callback.
 */
using UnityEngine;

public class FBManager 
{
	public fbAction afterLogin;
	
	public long likeTimer;	
	
	public FBManager ()
	{
	}

	public void FacebookConected(){
	}
	
	//share
	public void HiScoreShare()
	{
		if (!FB.IsLoggedIn)
		{
			// The share is queued for after login only when a network is reachable.
			if (Application.internetReachability != NetworkReachability.NotReachable)
				afterLogin = fbAction.hiScore;
			FB.Login("publish_actions", onFbLogin);
		}
		else
		{
			FB.Feed(
				link: "https://play.google.com/store/apps/details?id=com.Braredex.GoL",
				linkName: "Game of Legions",
				linkCaption: "Try the Game!",
				linkDescription: "New HiScore in level !",
				picture: "http://203.0.113.10/Braredex/GameIconBrag.png",
				reference: "HiScore"
			);
		}
	}
	
	
	//events after auth
	void onFbLogin(FBResult result)
	{
		switch (afterLogin)
		{
			case fbAction.hiScore:
				HiScoreShare();
				break;
			default:
				break;
		}
		// Cleared after dispatch so a later login does not share again.
		afterLogin = fbAction.none;
	}	
	
	void onFbLogout(FBResult result)
	{		
	}	
}
