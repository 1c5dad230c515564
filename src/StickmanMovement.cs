using UnityEngine;

/// <summary>
/// Drives the stickman's animations: the one given the joystick runs toward its side, its body
/// moving at runSpeed, and stands when it is let go. Freezing pauses every limb.
/// </summary>
public class StickmanMovement : MonoBehaviour
{
    public int lookSide = 1;
    public bool jumping;
    public Canvas2DirectionJoystick joystick;
    public float runSpeed = 10;
    private PartAnimationController anim;
    private PartAnimation[] parts;
    private Rigidbody[] bodies;
    private bool moving;
    private bool frozen;

    void Awake()
    {
        anim = GetComponent<PartAnimationController>();
        parts = GetComponentsInChildren<PartAnimation>();
        bodies = GetComponentsInChildren<Rigidbody>();
    }

    void Start()
    {
        anim.IDLE();
    }

    void Update()
    {
        if (joystick == null || frozen)
        {
            return;
        }
        float value = joystick.Value;
        if (value != 0)
        {
            lookSide = value > 0 ? 1 : -1;
            anim.RUN();
        }
        else
        {
            anim.IDLE();
        }
        // The body runs while the joystick is held and stops once when it is let go, so hits can
        // still push a standing stickman.
        if (value != 0 || moving)
        {
            foreach (Rigidbody body in bodies)
            {
                body.velocity = new Vector3(value != 0 ? lookSide * runSpeed : 0, body.velocity.y, body.velocity.z);
            }
        }
        moving = value != 0;
    }

    public void Freeze()
    {
        frozen = true;
        foreach (PartAnimation part in parts)
        {
            part.pauseAnimation();
        }
    }

    public void DeFreeze()
    {
        frozen = false;
        foreach (PartAnimation part in parts)
        {
            part.resumeAnimation();
        }
    }

    public void Stun(float seconds)
    {
        Freeze();
        CancelInvoke("DeFreeze");
        Invoke("DeFreeze", seconds);
    }
}
