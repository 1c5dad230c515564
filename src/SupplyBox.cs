using UnityEngine;

/// <summary>
/// A crate that breaks after its hits and drops what it holds.
/// </summary>
public class SupplyBox : MonoBehaviour
{
    public int hits = 3;
    public GameObject content;

    public void TakeDamage(Stickman shooter)
    {
        hits--;
        if (hits > 0)
        {
            return;
        }
        if (content != null)
        {
            Instantiate(content, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
