using UnityEngine;

/// <summary>
/// One limb of a stickman: a hit pushes it and hurts its stickman.
/// </summary>
public class StickmanPart : MonoBehaviour
{
    public Stickman stickman;
    public float hitForce = 10;

    public void DirectHit(Vector3 point, Vector3 direction, int damage, Stickman attacker)
    {
        GetComponent<Rigidbody>().AddForceAtPosition(direction * hitForce, point, ForceMode.Impulse);
        stickman.TakeDamage(attacker, damage, this);
    }

    public void DestroyFixedJoint(FixedJoint joint, float delay)
    {
        Destroy(joint, delay);
    }
}
