using UnityEngine;

/// <summary>
/// A held weapon; flipped upright while it points left.
/// </summary>
public class Weapon : MonoBehaviour
{
    public void CheckScaleSide()
    {
        Vector3 scale = transform.localScale;
        scale.y = transform.right.x < 0 ? -Mathf.Abs(scale.y) : Mathf.Abs(scale.y);
        transform.localScale = scale;
    }
}
