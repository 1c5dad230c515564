using UnityEngine;

/// <summary>
/// The hand that holds the stickman's weapon.
/// </summary>
public class StickmanHolder : MonoBehaviour
{
    public Weapon CurrentWeapon;
}
