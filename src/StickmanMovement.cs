using UnityEngine;

/// <summary>
/// Drives the stickman's animations: the one given the joystick runs toward its side and stands
/// when it is let go. Freezing pauses every limb.
/// </summary>
public class StickmanMovement : MonoBehaviour
{
    public int lookSide = 1;
    public bool jumping;
    public Canvas2DirectionJoystick joystick;
    private PartAnimationController anim;
    private PartAnimation[] parts;
    private bool frozen;

    void Awake()
    {
        anim = GetComponent<PartAnimationController>();
        parts = GetComponentsInChildren<PartAnimation>();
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
