/*
 * Highlights a tapped object named "Cube" in red; taps on anything else are ignored.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;


public class CubeSelect : MonoBehaviour {
	
	GameObject cube;

	
	void OnEnable(){

		EasyTouch.On_SimpleTap += On_SimpleTap;

		
	}
	

	
	void OnDisable(){

				
		EasyTouch.On_SimpleTap -= On_SimpleTap;

	}

	// Use this for initialization
	void Start () {
		cube = null;
	}
	
	void On_SimpleTap (Gesture gesture) {
		
		if ( gesture.pickedObject != null  && gesture.pickedObject.name == "Cube"){
			// Must run before cube is reassigned so the previous selection loses its red; with no
			// previous selection it does nothing.
			ResteColor();
			cube = gesture.pickedObject;
			cube.GetComponent<Renderer>().material.color = Color.red;	
		}
			
	}
	

	
	void ResteColor(){
		if (cube != null)
			cube.GetComponent<Renderer>().material.color = new Color(60f/255f, 143f/255f, 201f/255f) ;
	}
	
}
