/*
 * Toggle handlers add or remove cam2 or cam3 from EasyTouch's camera list, changing which cameras
 * touches are picked through.
 */
using UnityEngine;

public class MultiCameraUI : MonoBehaviour {

	public Camera cam2;
	public Camera cam3;


	public void AddCamera2(bool value){

		AddCamera (cam2, value);

	}

	public void AddCamera3(bool value){
		
		AddCamera (cam3, value);
		
	}


	public void AddCamera(Camera  cam, bool value){

		if (value)
			HedgehogTeam.EasyTouch.EasyTouch.AddCamera (cam, false);
		else
			HedgehogTeam.EasyTouch.EasyTouch.RemoveCamera(cam);
		
	}

}
