using UnityEngine;

/// <summary>
/// Moves the object 50 units one way out of eight, every 2.5–3 s, starting after up to 1.2 s.
/// </summary>
public class MoveRepeat : MonoBehaviour {
  Vector3[] v2list = new Vector3[8] { Vector3.up * 50.0f, new Vector3(1.0f, 1.0f, 0.0f).normalized * 50.0f, Vector3.right * 50.0f, new Vector3(1.0f, -1.0f, 0.0f).normalized * 50.0f, Vector3.down * 50.0f, new Vector3(-1.0f, -1.0f, 0.0f).normalized * 50.0f, Vector3.left * 50.0f, new Vector3(-1.0f, 1.0f, 0.0f).normalized * 50.0f };
  int v2Index;
  TweenPosition tp;
  public int side;
  void Awake() {
    tp = GetComponent<TweenPosition>();
  }
  void OnEnable() {
    v2Index = UnityEngine.Random.Range(0, v2list.Length);
    InvokeRepeating("MoveJoy", Random.Range(0.0f, 1.20f), Random.Range(2.50f, 3.0f));

  }
  void MoveJoy() {
    tp.from = Vector3.zero;
    tp.to = v2list[v2Index];
    tp.ResetToBeginning();
    tp.PlayForward();
    // Side is the step through the eight ways: 1 goes clockwise, -1 the other way, 0 keeps the
    // same one. The wrap only covers steps of one.
    v2Index += side;
    if (v2Index >= v2list.Length) v2Index = 0; else
    if (v2Index < 0) v2Index = v2list.Length - 1;

  }

}
