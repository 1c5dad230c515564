/*
 * Singleton camera nudge. AddShake sets a target offset from the current position, Update eases
 * toward it each frame, and RemoveShake returns the target to the starting position after
 * tweenTime seconds.
 */
using UnityEngine;
namespace mycamshake {
  public class CameraShake : MonoBehaviour {

    public static CameraShake instance;
    Vector3 basePos;
    Vector3 shakePos;
    public float tweenTime;
    bool canShake = true;
    // Use this for initialization
    void Awake() {
      if (instance == null)
        instance = this;
      else
        Destroy(gameObject);

      basePos = transform.position;
      shakePos = basePos;
    }

    // Update is called once per frame
    void Update() {
      // tweenTime is the fraction of the remaining distance covered per frame, so 0.2 closes a
      // fifth of the gap each frame and the speed depends on frame rate. It also serves as the
      // shake's duration in seconds.
      transform.position = Vector3.Lerp(transform.position, shakePos, tweenTime);
    }

    public void AddShake(Vector3 dir, float shakeAmount) {
      // Further shakes are ignored until RemoveShake re-enables them.
      if (canShake == false) return;
      canShake = false;
      shakePos = transform.position + dir.normalized * shakeAmount;
      CancelInvoke("RemoveShake");
      Invoke("RemoveShake", tweenTime);
    }

    void RemoveShake() {
      shakePos = basePos;
      canShake = true;
    }
  }
}
