/*
 * Recolors this object randomly whenever it is double-tapped, ignoring taps on other objects. The
 * handler is detached on disable and again on destroy; a second removal is a no-op.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class DoubleTapMe : MonoBehaviour {
		

	void OnEnable(){

		EasyTouch.On_DoubleTap += On_DoubleTap;
	}
	
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
				
		EasyTouch.On_DoubleTap -= On_DoubleTap;
		
	}
	
	
	// DoubleTap

	void On_DoubleTap(Gesture gesture){
				
		if (gesture.pickedObject == this.gameObject){
			
			this.gameObject.GetComponent<Renderer>().material.color = new Color(Random.Range(0f,1), Random.Range(0f,1), Random.Range(0f,1));
		}
		
	}
	

}
