// Stand-in for the FPS kit's weapon: whether the player has it and its ammunition.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
    public int ammo;
    public int bulletsLeft;
}
