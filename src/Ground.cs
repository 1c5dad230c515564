using UnityEngine;

/// <summary>
/// Marks a map piece as ground, which bullets check by tag.
/// </summary>
public class Ground : MonoBehaviour
{
    void Awake()
    {
        gameObject.tag = "Ground";
    }
}
