using UnityEngine;
using System.Collections;

/// <summary>
/// Turns a rigidbody limb toward a target direction, either with a force couple or with a torque.
/// </summary>
[RequireComponent (typeof (Rigidbody))]
public class PartAnimation : MonoBehaviour {

	private Rigidbody rigid;

	public Transform startPosition;
	public Transform directionPosition;

	public float force;


	public float dampenAngularForce;

	//alignment vector we want to reach when playing
	private Vector3 alignVector;

	//current direction to the target
	private Vector3 aimingVector {
		get {
			return directionPosition.position-startPosition.position;
		}
	}

	//is the animation cycle putting the force?
	private bool playing;

	//coroutine used when activating the animation
	private Coroutine coroToVector;

	private float forceMultiplier = 1f;



	//accessors
	public Rigidbody rigidbody {
		get {return rigid;}
	}


	private bool pause;
	
	void Awake ()
	{
		//get the rigidbody just in case
		rigid = GetComponent<Rigidbody> ();

		//boost maximum angular velocity (to allow the animation to be faster)
		rigid.maxAngularVelocity = 20;

		//mark as playing
		playing = true;
		pause = false;
	}

	void FixedUpdate ()
	{
		//use the dampening constant to prevent infinite spinning
		if(dampenAngularForce > 0)
			rigid.angularVelocity *= 1f - (Time.deltaTime * dampenAngularForce);
	}

	/// <summary>
	/// Stops the animation cycle.
	/// </summary>
	public void stopAnimation ()
	{
		//make it stop
		playing = false;

		//stop the coroutine
		StopAllCoroutines ();
	}

	/// <summary>
	/// Animates the part towards the desired target.
	/// </summary>
	/// <param name="target">The target vector.</param>
	/// <param name="type">The type of the animation.</param>
	public void toVector (Vector3 target, ANIMATION_TYPE type, float forceMultiplier = 1f)
	{
		//update the alignment target vector
		alignVector = target;
		// A zero target stays zero after normalizing, so that part gets no drive and only damping
		// acts on it.
		alignVector.Normalize ();

		//set the force multiplier
		this.forceMultiplier = forceMultiplier;

		//stop an already existing animation to vector coroutine
		if (coroToVector != null)
			StopCoroutine (coroToVector);

		//start the appropriate coroutine
		switch (type) {
		case ANIMATION_TYPE.FORCE:
			coroToVector = StartCoroutine (forceToTarget ());
			break;
		default:
			coroToVector = StartCoroutine (accelerationToTarget ());
			break;
		}
	}

	/// <summary>
	/// The coroutine that constantly adds force to the target until it is marked as stopped.
	/// </summary>
	private IEnumerator forceToTarget ()
	{
		// playing is only set true in Awake. After stopAnimation, any later coroutine ends at
		// once. Pausing skips the forces but keeps the loop alive.
		while (playing) {
			if(!pause)
			{
                // Equal and opposite forces at the two ends form a couple, so the part turns
                // without a net push. Scaling by mass keeps the response independent of mass.
                rigid.AddForceAtPosition(alignVector * force * rigid.mass * forceMultiplier,
				directionPosition.position, ForceMode.Force);

                rigid.AddForceAtPosition(-alignVector * force * rigid.mass * forceMultiplier,
				startPosition.position, ForceMode.Force);
			}
			yield return new WaitForFixedUpdate ();
		}
		yield return null;
	}

	/// <summary>
	/// The coroutine that constantly tries to reach the desired target until it is marked as stopped (changes by acceleration).
	/// </summary>
	private IEnumerator accelerationToTarget ()
	{
		while (playing) {

			if(!pause)
			{
			//calculate the torque needed to align this part to the target vector
			float angle = Vector3.Angle (aimingVector, alignVector);
			angle = Mathf.Abs (angle);
			// The cross product gives the turning axis. Multiplying by the angle in degrees makes
			// larger misalignment turn harder. Acceleration mode ignores mass.
			Vector3 torque = Vector3.Cross (aimingVector, alignVector);

			//add some torque
			rigid.AddTorque (torque * angle * force, ForceMode.Acceleration);        
			}
			yield return new WaitForFixedUpdate ();
		}
		yield return null;
	}


	void OnDrawGizmos ()
	{
		//check for valid reference for both points
		if (startPosition != null && directionPosition != null) {

			//start
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere (startPosition.position, 0.02f);

			//direction
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere (directionPosition.position, 0.02f);

			//alignment
			Gizmos.color = Color.yellow;
			// alignVector is unit length or zero, so the line is at most one unit long.
			Gizmos.DrawLine (startPosition.position, startPosition.position + alignVector);
		}
	}


	public void pauseAnimation ()
	{
		pause = true;
	}

	public void resumeAnimation ()
	{
		pause = false;
	}

}
