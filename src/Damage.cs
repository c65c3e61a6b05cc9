/*
 * Sits on a body-part collider and forwards hits to the TerroristAI on its root object, passing
 * the part's tag so scoring can tell where the hit landed.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public TerroristAI _parent;

	// Use this for initialization
	void Start ()
    {
        if (transform.root.gameObject.GetComponent<TerroristAI>())
        {
            _parent = transform.root.gameObject.GetComponent<TerroristAI>();
        }
	}
	
    public void setAlerted()
    {
        _parent.setAlert();
    }

    public void ApplyDamage(float dmg, Vector3 dir, bool isGrenade)
    {
        if (gameObject.tag != "Head")
        {
            _parent.ApplyDamage(dmg, dir, gameObject.tag, false, isGrenade);
        }
        else
        {
            // A Head hit ignores the given damage and always sends 120, which is above the default
            // Health of 100.
            _parent.ApplyDamage(120, dir, gameObject.tag, true, isGrenade);
        }
    }
}
