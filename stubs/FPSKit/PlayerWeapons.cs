// Stand-in for the FPS kit's weapon switcher: one weapon object a slot, the selected one active.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder;
    public int currentWeapon;

    /// <summary>Switches to the slot when it is in range and its weapon is owned; otherwise nothing changes.</summary>
    public void SelectWeapon(int index)
    {
        if (index < 0 || index >= weaponOrder.Length || weaponOrder[index] == null)
            return;
        WeaponBehavior weapon = weaponOrder[index].GetComponent<WeaponBehavior>();
        if (weapon == null || !weapon.haveWeapon)
            return;
        for (int i = 0; i < weaponOrder.Length; i++)
            if (weaponOrder[i] != null)
                weaponOrder[i].SetActive(i == index);
        currentWeapon = index;
    }
}
