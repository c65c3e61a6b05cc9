/*
 * Spawns a copy of touchGameObject under each new finger that touches empty space, at the world
 * point for depth 5, and hands it that finger's index through FingerTouch.InitTouch.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MutliFingersScreenTouch : MonoBehaviour {

	public GameObject touchGameObject;

	void OnEnable(){

		
		EasyTouch.On_TouchStart += On_TouchStart;
		
	}
	
	

	
	
	void OnDisable(){

		
		EasyTouch.On_TouchStart -= On_TouchStart;
		
	}
	
	
	// Touch
	void On_TouchStart (Gesture gesture){
		
		if (gesture.pickedObject == null){
			Vector3 positionFinger = gesture.GetTouchToWorldPoint(5f); 
			GameObject go = Instantiate(touchGameObject, positionFinger, Quaternion.identity);
			go.GetComponent<FingerTouch>().InitTouch(gesture.fingerIndex);
			
		}
		
	}
	

}
