/*
 * Each physics step, torques the attached rigidbody so the start-to-end vector turns toward the
 * target direction, then damps its spin. A zero target turns aiming off while damping goes on, and
 * reset sets that state.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class AimTarget : MonoBehaviour {

	private Rigidbody rigid;
    public Transform startPosition;
    public Transform endPosition;
	public float force;
    public float dampenAngularForce;
    public Vector3 target;
    
    private StickmanHolder holder;

    private Vector3 aimingVector {
        get { return endPosition.position - startPosition.position; }
    }

    public Rigidbody rigidbody{
        get{ return rigid; }
    }

    void Awake(){
        holder = GetComponent<StickmanHolder>();
        rigid = GetComponent<Rigidbody>();
        rigid.maxAngularVelocity = 20;
    }

    void FixedUpdate(){
        aim();
    }

    public void setTarget(Vector3 target){
        this.target = target;
    }

    private void aim(){
        if(target != Vector3.zero){
            // The target is compared as a direction, not a point. Torque about the cross product
            // grows with the angle: for example, 90 degrees with force 2 scales it by 180.
            float angle = Vector3.Angle(aimingVector, target);
            angle = Mathf.Abs(angle);
            Vector3 perp = Vector3.Cross(aimingVector, target);
            rigid.AddTorque(perp * angle * force);
            if(holder != null && holder.CurrentWeapon != null)
                holder.CurrentWeapon.CheckScaleSide();        
        }   

        // Each step keeps 1 - dt*dampen of the spin, so dt 0.02 and dampen 5 leave 90 percent.
        if(dampenAngularForce > 0){
            // damping
            rigid.angularVelocity *= (1 - Time.deltaTime * dampenAngularForce);
        }
    }

    public void reset(){
        setTarget(Vector3.zero);
    }
}
