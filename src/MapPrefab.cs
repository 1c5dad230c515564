/*
 * Prepares a map's children when it wakes and then slides the map in and out of view. Awake sets
 * sprite sorting orders by child name and moves every child that is not a listed spawn point under
 * a new "tweener" object with a disabled TweenPosition, so spawn points stay put while the scenery
 * slides. TweenShow freezes moving rigidbodies and plays the slide from x -150 to 0, and
 * OnDoneTween then tells GameplayController and unfreezes them. TweenHide reuses the same tween
 * toward x 150 with a new finish callback that destroys the map. GetSpawnPositions rebuilds the
 * three spawn lists from child names, each sorted left to right.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPrefab : MonoBehaviour {
  public int prefabID;
  public List<Transform> playerSpawnPosition;
  public List<Transform> botSpawnPosition;
  public List<Transform> weaponsSpawnPosition;
  public WORLD prefabWorld;
  /// <summary>
  /// Set by CreateTweenComponent during Awake, replacing any value assigned beforehand.
  /// </summary>
  public TweenPosition tweenerP;
  public AnimationCurve curve;
  /// <summary>
  /// Rigidbodies made kinematic by TweenShow, which OnDoneTween releases again.
  /// </summary>
  private List<Rigidbody> savedRb = new List<Rigidbody>();

  void Awake() {
    // Names are matched by substring and the first match wins, so a child whose name contains both
    // "ground" and "dat" is treated as ground; matched children need a SpriteRenderer for the
    // sorting order to be set.
    for (int i = 0; i < transform.childCount; i++) {
      GameObject obj = transform.GetChild(i).gameObject;
      if (obj.name.Contains("ground")) {
        obj.AddComponent<Ground>();
        obj.GetComponent<SpriteRenderer>().sortingOrder = 120;
      } else {
        if (obj.name.Contains("dat")) {
          obj.GetComponent<SpriteRenderer>().sortingOrder = 121;
        } else {
          if (obj.name.Contains("quad51")) {
            obj.GetComponent<SpriteRenderer>().sortingOrder = 121;
          }
        }
      }

    }

    // Must come after the loop: once the tween object adopts the scenery, the map's direct
    // children are only spawn points and the tweener, so the name checks would miss the scenery.
    CreateTweenComponent();
  }

  void OnDrawGizmos() {
    drawOnEditor(playerSpawnPosition, Color.cyan);
    drawOnEditor(botSpawnPosition, Color.red);
    drawOnEditor(weaponsSpawnPosition, Color.green);

  }

  void drawOnEditor(List<Transform> lst, Color c) {
    // Null lists, empty lists and null entries are skipped so a partly filled map can still be
    // drawn in the editor.
    if (lst == null) return; if (lst.Count == 0) return;
    foreach (Transform t in lst) {
      if (t == null) continue;
      Gizmos.color = c;
      Gizmos.DrawWireSphere(t.position, 1.0f);
    }
  }

  void CreateTweenComponent() {
    GameObject tweener = new GameObject("tweener");
    tweener.transform.position = Vector3.zero;
    List<Transform> childList = new List<Transform>();
    // Children are gathered first and reparented in a second loop, because reparenting while
    // walking childCount by index would shift the indices and skip children. All three spawn lists
    // must be non-null here.
    for (int i = 0; i < transform.childCount; i++) {
      Transform child = transform.GetChild(i);
      if (!playerSpawnPosition.Contains(child) && !botSpawnPosition.Contains(child) && !weaponsSpawnPosition.Contains(child))
        childList.Add(child);
    }
    foreach (Transform child in childList) {
      child.parent = tweener.transform;
    }

    // The tweener is placed at the world origin before it adopts the children, and reparenting
    // keeps their world positions, so nothing jumps when the tween object is created.
    tweener.transform.parent = transform;
    tweenerP = tweener.AddComponent<TweenPosition>();
    // Kept disabled so nothing slides until TweenShow calls PlayForward.
    tweenerP.enabled = false;
    tweenerP.from = new Vector3(-150.0f, 0.0f, 0.0f);
    tweenerP.to = Vector3.zero;
    tweenerP.animationCurve = curve;
    tweenerP.duration = 0.5f;
    tweenerP.ignoreTimeScale = true;
    tweenerP.AddOnFinished(OnDoneTween);
  }

  public void OnDoneTween() {
    GameplayController.instance.OnDoneTweenMap();
    foreach (var rbdy in savedRb) {
      rbdy.isKinematic = false;
    }
  }

  public void TweenShow() {
    // Only bodies that were not already kinematic are recorded, so OnDoneTween releases just those
    // and bodies meant to stay kinematic are left alone.
    savedRb.Clear();
    Rigidbody[] lstRb = GetComponentsInChildren<Rigidbody>();
    foreach (var rbdy in lstRb) {
      if (rbdy.isKinematic == false) {
        rbdy.isKinematic = true;
        savedRb.Add(rbdy);
      }
    }
    tweenerP.PlayForward();
  }

  public void TweenHide() {
    // Reverses the slide so it runs from the shown spot toward x 150. The finish list is cleared
    // first so OnDoneTween does not fire again alongside the destroy callback.
    tweenerP.from = Vector3.zero;
    tweenerP.to = new Vector3(150.0f, 0.0f, 0.0f);
    tweenerP.onFinished.Clear();
    tweenerP.AddOnFinished(OnDoneTweenHide);
    tweenerP.PlayForward();
  }

  public void OnDoneTweenHide() {
    // The map's GameObject is destroyed 0.1 s after the hide slide ends.
    Destroy(this.gameObject, 0.1f);
  }

  public void GetSpawnPositions() {
    // The lists are cleared and refilled from child names. "player" is checked before "bot", and
    // "bot" before "weapon", so a child matching several names lands only in the first list.
    playerSpawnPosition.Clear();
    botSpawnPosition.Clear();
    weaponsSpawnPosition.Clear();
    for (int i = 0; i < transform.childCount; i++) {
      Transform t = transform.GetChild(i);

      if (t.name.Contains("player")) {
        playerSpawnPosition.Add(t);
      } else {
        if (t.name.Contains("bot")) {
          botSpawnPosition.Add(t);
        } else {
          if (t.name.Contains("weapon")) {
            weaponsSpawnPosition.Add(t);
          }
        }
      }
    }
    // Exchange sort by world x, smallest first. Example with x 3, 1, 2: i=0 swaps 3 and 1 to give
    // 1, 3, 2; i=1 swaps 3 and 2 to give 1, 2, 3. With fewer than two entries the outer loop does
    // not run. The two loops below sort the bot and weapon spawns the same way.
    for (int i = 0; i < playerSpawnPosition.Count - 1; i++) {
      for (int j = i + 1; j < playerSpawnPosition.Count; j++) {
        if (playerSpawnPosition[i].position.x > playerSpawnPosition[j].position.x) {
          Transform t = playerSpawnPosition[i];
          playerSpawnPosition[i] = playerSpawnPosition[j];
          playerSpawnPosition[j] = t;
        }
      }
    }
    for (int i = 0; i < botSpawnPosition.Count - 1; i++) {
      for (int j = i + 1; j < botSpawnPosition.Count; j++) {
        if (botSpawnPosition[i].position.x > botSpawnPosition[j].position.x) {
          Transform t = botSpawnPosition[i];
          botSpawnPosition[i] = botSpawnPosition[j];
          botSpawnPosition[j] = t;
        }
      }
    }
    for (int i = 0; i < weaponsSpawnPosition.Count - 1; i++) {
      for (int j = i + 1; j < weaponsSpawnPosition.Count; j++) {
        if (weaponsSpawnPosition[i].position.x > weaponsSpawnPosition[j].position.x) {
          Transform t = weaponsSpawnPosition[i];
          weaponsSpawnPosition[i] = weaponsSpawnPosition[j];
          weaponsSpawnPosition[j] = t;
        }
      }
    }
  }
}
