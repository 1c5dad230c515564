using UnityEngine;

public class Bomb : MonoBehaviour
{
    Vector3 _pos;
    float _triggerForce = 20;
    float _blowForce = 5000;
    float _blowRadius = 15;

    private void OnCollisionEnter(Collision collision)
    {
        // Only contacts with a relative speed of at least 20 set it off.
        if(collision.relativeVelocity.magnitude < _triggerForce){
            return;
        }

        Blow();
    }

    /// <summary>
    /// Pushes every body within the radius away from the bomb, which is then gone.
    /// </summary>
    public void Blow()
    {
        _pos = transform.position;
        foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
        {
            body.AddExplosionForce(_blowForce, _pos, _blowRadius);
        }
        Destroy(gameObject);
    }
}
