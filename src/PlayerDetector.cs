/*
 * Trigger volume that alerts the TerroristAI on itself or a parent when a collider tagged Player
 * enters.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour
{
    public TerroristAI _parent;

	// Use this for initialization
	void Start ()
    {
		if(transform.GetComponentInParent<TerroristAI>())
        {
            _parent = transform.GetComponentInParent<TerroristAI>();
        }
	}
	
    void OnTriggerEnter(Collider coll)
    {
        if(coll.tag == "Player")
        {
            if(_parent != null)
            {
                // Nothing happens if no parent was found or the soldier is already alerted.
                if(!_parent.getAlert())
                {
                    _parent.setAlert();
                }
            }
        }
    }
}
