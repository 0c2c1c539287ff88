using UnityEngine;

/// <summary>
/// Used on both the bars and the slider pointers; the object name decides which role it plays.
/// </summary>
public class VolumePointer : MonoBehaviour {
	Transform dummyPointer;
	VolumePointer pointer;
	bool drag;

	void Start () {
		if(name=="SfxBar" || name=="MusicBar"){
			pointer=transform.parent.FindChild("Pointer").GetComponent<VolumePointer>();
		}
		dummyPointer=transform.parent.FindChild("Dummy");
	}
	
	void Update () {
		if(drag){
			Vector3 td;
			td=Camera.main.ScreenToWorldPoint(Input.mousePosition);	//Get mouse position
			// Dummy converts the world position into bar-local space.
			td.z=0f;	//Put dummy in same z axis then camera
			dummyPointer.position=td;
			td=dummyPointer.localPosition;	//Use position relative to parent
			td.y=0f;	//Put pointer in y axis of parent rellative 
			td.z=-1f;	//Put in the same z position of parent relative

			//Limit pointer to its bar
			if(td.x<0.08f){
				td.x=0.08f;
			}else if(td.x>2.65f){
				td.x=2.65f;
			}

			transform.localPosition=td;	//Set new relative position
		}
	}

	void OnMouseUp(){
		if(name=="Pointer"){
			drag=false;

			// Volume is (x-0.08)/2.57, so the range is 0 to 1; the value x=1.365 gives
			// 0.5.
			GameManager.Instance.StartOptions.ChangeVolume(transform.parent.name,(transform.localPosition.x-0.08f)/2.57f);
		}
	}

	void OnMouseDown(){
		// A click on the bar jumps the pointer there; a click on the pointer starts a drag.
		if(name=="SfxBar" || name=="MusicBar"){
			Vector3 td;
			td=Camera.main.ScreenToWorldPoint(Input.mousePosition);	//Get mouse position
			td.z=0f;	//Put dummy in same z axis then camera
			dummyPointer.position=td;
			td=dummyPointer.localPosition;	//Use position relative to parent
			td.y=0f;	//Put pointer in y axis of parent rellative 
			td.z=-1f;	//Put in the same z position of parent relative

			//Limit pointer to its bar
			if(td.x<0.08f){
				td.x=0.08f;
			}else if(td.x>2.65f){
				td.x=2.65f;
			}

			pointer.transform.localPosition=td;	//Set new relative position

			GameManager.Instance.StartOptions.ChangeVolume(transform.parent.name,(pointer.transform.localPosition.x-0.08f)/2.57f);
		}else{
			drag=true;
		}
	}
}
