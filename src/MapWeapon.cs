/*
 * Serializable pairing of a weapon ID with an integer position.
 */
using UnityEngine;
[System.Serializable]
public class MapWeapon {
  public int weaponID;
  public int position;
  public MapWeapon(int weaponID, int position) {
    this.weaponID = weaponID;
    this.position = position;
  }
}
