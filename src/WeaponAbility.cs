using UnityEngine;

/// <summary>
/// Uses the weapon's ability on a right click.
/// </summary>
public class WeaponAbility : MonoBehaviour
{
    public delegate void UsedWeaponAbility(float time, int whichWeapon);
    public static event UsedWeaponAbility usedWeaponAbility;

    public float abilityTime;
    public int whichWeapon;

    private void Update()
    {
        if (Input.GetMouseButtonDown(1))
        {
            usedWeaponAbility?.Invoke(abilityTime, whichWeapon);
        }
    }
}
