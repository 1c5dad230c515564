/*
 * Every 2.5 to 3 s, after a random start of up to 1.2 s, plays the attached TweenPosition from
 * zero to a 50-unit offset, then steps to a neighbouring direction by side.
 */
using UnityEngine;

public class MoveRepeat : MonoBehaviour {
  /// <summary>
  /// Eight offsets of length 50, going clockwise from up: up, up-right, right, down-right, down,
  /// down-left, left, up-left.
  /// </summary>
  Vector3[] directions = new Vector3[8] { Vector3.up * 50.0f, new Vector3(1.0f, 1.0f, 0.0f).normalized * 50.0f, Vector3.right * 50.0f, new Vector3(1.0f, -1.0f, 0.0f).normalized * 50.0f, Vector3.down * 50.0f, new Vector3(-1.0f, -1.0f, 0.0f).normalized * 50.0f, Vector3.left * 50.0f, new Vector3(-1.0f, 1.0f, 0.0f).normalized * 50.0f };
  int directionIndex;
  TweenPosition tp;
  public int side;
  void Awake() {
    tp = GetComponent<TweenPosition>();
  }
  void OnEnable() {
    directionIndex = UnityEngine.Random.Range(0, directions.Length);
    InvokeRepeating("MoveJoy", Random.Range(0.0f, 1.20f), Random.Range(2.50f, 3.0f));

  }
  void MoveJoy() {
    tp.from = Vector3.zero;
    tp.to = directions[directionIndex];
    tp.ResetToBeginning();
    tp.PlayForward();
    // A side of 1 walks clockwise and -1 counterclockwise, wrapping 7 to 0 and 0 to 7; a side of 0
    // repeats one direction.
    directionIndex += side;
    if (directionIndex >= directions.Length) directionIndex = 0; else
    if (directionIndex < 0) directionIndex = directions.Length - 1;

  }

}
