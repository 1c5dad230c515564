using UnityEngine;

/// <summary>
/// A held weapon; flipped upright while it points left. Fire aims the hand that holds it and sends
/// a copy of its bullet from the gun toward the target.
/// </summary>
public class Weapon : MonoBehaviour
{
    public Bullet bullet;
    public int damage;

    public void CheckScaleSide()
    {
        Vector3 scale = transform.localScale;
        scale.y = transform.right.x < 0 ? -Mathf.Abs(scale.y) : Mathf.Abs(scale.y);
        transform.localScale = scale;
    }

    public void Fire(Transform target)
    {
        AimTarget hand = GetComponentInParent<AimTarget>();
        hand.setTarget(target.position - hand.transform.position);
        Bullet shot = Instantiate(bullet, transform.position, transform.rotation);
        shot.shooter = GetComponentInParent<Stickman>();
        shot.direction = target;
        shot.damage = damage;
        shot.SetVelocity();
    }
}
