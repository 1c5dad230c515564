/*
 * A projectile that steers toward the direction transform each physics step, except the fire type,
 * which falls under gravity. A collision damages or freezes an enemy stickman part at most once,
 * sets off bombs, hurts supply boxes or spawns a ground effect. A rocket also spawns its explode
 * bullet, and the projectile then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Bullet : MonoBehaviour
{
    public BULLET_TYPE type;
	public float bulletSpeed = 50;
	public Rigidbody rBody;
	public Transform direction;
	public Stickman shooter;

	public int damage;

	private bool onlyOneDamage;
	public float aliveTime;

    public float rotateSpeed;

    public Bullet explode;

    public GameObject noEffect;
    public bool freezeEffect;
    public GameObject freezeObject;

    /// <summary>
    /// Trigger-type bullets with a positive aliveTime expire after aliveTime and stop colliding
    /// after half a second.
    /// </summary>
    void Awake()
    {
        if(type == BULLET_TYPE.TRIGGER && aliveTime > 0){
            Object.Destroy(gameObject, aliveTime);
            Invoke("DisableCollider", .5f);
        }
    }
		
    private void DisableCollider()
    {
        Collider collider = GetComponent<Collider>();
        if(collider != null){
            collider.enabled = false;
        }
    }

	/// <summary>
	/// Fire bullets are skipped so gravity shapes their arc; the rest get their velocity reset each
	/// step toward direction at bulletSpeed, so they keep chasing it if it moves.
	/// </summary>
	void FixedUpdate () {
        if(type == BULLET_TYPE.FIRE){
            return;
        }

        if (direction == null) {
			return;
		}

		var dir = (direction.position - transform.position);
		rBody.velocity = dir.normalized * bulletSpeed;
	}

    private void FindTarget()
    {
        int flag = shooter.allyFlag;
        Stickman[] arr = GameObject.FindObjectsOfType<Stickman>();
        List<Stickman> list = new List<Stickman>();
        foreach(Stickman item in arr){
            if(item.allyFlag != flag){
                list.Add(item);
            }
        }
        Stickman targetStickman = list[Random.Range(0, list.Count)];
    }

	/// <summary>
	/// Call after shooter and direction are set. This arms the single hit that OnCollisionEnter
	/// uses up, so a bullet never launched through here deals no collision damage.
	/// </summary>
	public void SetVelocity()
	{
		if (direction == null) {
			return;
		}

		onlyOneDamage = true;
		var dir = (direction.position - transform.position);
		rBody.velocity = dir.normalized * bulletSpeed;
        
        if(type == BULLET_TYPE.FIRE){
            rBody.useGravity = true;
        }
	}

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.CompareTag("Stickman")){
            StickmanPart hitPart = collision.gameObject.GetComponent<StickmanPart>();
            // Damage needs a living stickman whose allyFlag differs from the shooter's and an
            // unspent hit; the flag is cleared first so later contacts from the same bullet do
            // nothing.
            if(hitPart != null && shooter != null 
                && hitPart.stickman.isAlive
                && hitPart.stickman.allyFlag != shooter.allyFlag && onlyOneDamage)
            {
                onlyOneDamage = false;


                // Freezing stuns for 3 seconds and pins the hit part to a spawned ice body with a
                // FixedJoint; the ice and the joint are both scheduled to go after those same 3
                // seconds.
                if(freezeEffect){
                    float stunTime = 3f;
                    hitPart.stickman.movement.Stun(stunTime);
                    GameObject ice = Instantiate(freezeObject, collision.contacts[0].point, Quaternion.identity);
                    
                    FixedJoint joint = hitPart.gameObject.AddComponent<FixedJoint>();
                    joint.connectedBody = ice.GetComponent<Rigidbody>();
                    Object.Destroy(ice, stunTime);
                    hitPart.DestroyFixedJoint(joint, stunTime);
                }else{
                    Vector3 midpoint = collision.contacts[0].point;
                    Vector3 dir = direction.position - transform.position;
                    // Damage is scaled by the shooter's hitMultiplier, which is then reset to 1 so
                    // a raised multiplier applies to only one hit.
                    hitPart.DirectHit(midpoint, dir.normalized, (int)(damage * shooter.hitMultiplier), shooter);
                    hitPart.DirectHit(midpoint, dir.normalized, 0, shooter);
                    shooter.hitMultiplier = 1;
                }
				
            }
        }else if(collision.gameObject.CompareTag("Ground")){
            if(noEffect != null){
                GameObject effect = Instantiate(noEffect, collision.contacts[0].point, Quaternion.identity);
                effect.transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z - 180);
                Destroy(effect, 5);
            }
        }
        else if(collision.gameObject.GetComponent<Bomb>() != null)
        {
            collision.gameObject.GetComponent<Bomb>().Blow();
        }else{
            SupplyBox box = collision.gameObject.GetComponent<SupplyBox>();
            if(box != null)
            {
                box.TakeDamage(shooter);
            }
        }

        // The explode clone gets the same shooter and damage.
        if(type == BULLET_TYPE.ROCKET){
            Bullet clone = Instantiate(explode, collision.contacts[0].point, Quaternion.Euler(transform.eulerAngles));


            clone.shooter = shooter;
            clone.SetVelocity();
            clone.damage = damage;
        }

		Destroy(gameObject);
    }

    /// <summary>
    /// Trigger hits damage any stickman part not belonging to the shooter, allies included; only
    /// fire bullets then stop in place and vanish after 2 seconds.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        bool destroyIt = false;
        if(other.gameObject.CompareTag("Stickman")){
            StickmanPart hitPart = other.gameObject.GetComponent<StickmanPart>();
            if(hitPart != null && hitPart.stickman != shooter){
                hitPart.DirectHit(hitPart.transform.position, rBody.velocity.normalized, damage,shooter);
                destroyIt = true;
            }
        }else if(other.gameObject.CompareTag("Ground")){
            destroyIt = true;
            if(noEffect != null){
                GameObject effect = Instantiate(noEffect, transform.position, Quaternion.identity);
                Destroy(effect, 2);
            }
        }
        
        if(type == BULLET_TYPE.FIRE && destroyIt){
            DisableCollider();
            rBody.useGravity = false;
            rBody.velocity = Vector3.zero;
            Destroy(gameObject, 2);
        }
    }
}
