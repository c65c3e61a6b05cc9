/*
 * Toggle handlers switch EasyTouch auto-selection options and add or remove layers 8, 9 and 10
 * from its 3D pickable layer mask.
 */
using UnityEngine;

public class MultiLayerUI : MonoBehaviour {


	public void SetAutoSelect( bool value){
		
		HedgehogTeam.EasyTouch.EasyTouch.SetEnableAutoSelect (value);
		
	}


	public void SetAutoUpdate( bool value){
		
		HedgehogTeam.EasyTouch.EasyTouch.SetAutoUpdatePickedObject (value);
		
	}

	public void Layer1(bool value){
		LayerMask mask =  HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value)
			mask |= 1 << 8; 
		else{
			// ~(~mask | bit) equals mask & ~bit, clearing only that bit: mask 257 (layers 0 and 8)
			// becomes 1.
			mask = ~mask;
			mask = ~(mask | 1 << 8); 
		}	
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (mask);
	}


	public void Layer2(bool value){
		LayerMask mask =  HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value)
			mask |= 1 << 9; 
		else{
			mask = ~mask;
			// Same clearing as in Layer1, here for layer 9.
			mask = ~(mask | 1 << 9); 
		}	
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (mask);
	}


	public void Layer3(bool value){
		LayerMask mask =  HedgehogTeam.EasyTouch.EasyTouch.Get3DPickableLayer();
		if (value)
			mask |= 1 << 10; 
		else{
			mask = ~mask;
			mask = ~(mask | 1 << 10); 
		}	
		HedgehogTeam.EasyTouch.EasyTouch.Set3DPickableLayer (mask);
	}


}
