/*
 * Poses a physics stickman by retargeting six PartAnimation limbs, with facing side and jump state
 * read from the StickmanMovement on the same object. IDLE points the hip and neck straight up with
 * strong FORCE pulls and sets the legs nearly straight down, slightly splayed toward and away from
 * the facing side. RUN starts a coroutine that lets the knees go, holds hip and neck up by
 * acceleration, then loops four timed phases that swing the legs forward and back. The standing
 * and running flags make a repeated call to either method return early, and each method stops the
 * other's run coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PartAnimationController : MonoBehaviour
{

	[Header ("Animation Parts")]
	public PartAnimation hip;
	public PartAnimation neck;
	public PartAnimation rightleg;
	public PartAnimation rightknee;
	public PartAnimation leftleg;
	public PartAnimation leftknee;


	private bool standing;
	private bool running;
	private Coroutine cRun;


	//final number of seconds for swapping the legs
	private float totalRunTime = 0.32f;


	private StickmanMovement movement;

	//number of animation phases we should divide our run cycle in
	private int phaseCount = 3;

	[Header ("Run Animation")]
	public float liftRunForce;

	private void Awake ()
	{
		movement = GetComponent<StickmanMovement> ();
	}

	/// <summary>
	/// The standing and running flags are left as they were, so a later IDLE or RUN call returns
	/// early if its state is still set.
	/// </summary>
	public void StopAllAnims ()
	{
		hip.stopAnimation ();
		neck.stopAnimation ();
		rightleg.stopAnimation ();
		rightknee.stopAnimation ();
		leftleg.stopAnimation ();
		leftknee.stopAnimation ();
	}

	public void IDLE ()
	{
		if (standing)
			return;
		
		standing = true;
		running = false;

		if (cRun != null)
			StopCoroutine (cRun);

		// Multiplier 32 makes the hip and neck pull far harder than the legs (5) and knees (2 and
		// 1), keeping the torso upright.
		hip.toVector (Vector3.up, ANIMATION_TYPE.FORCE, 32);

		neck.toVector (Vector3.up, ANIMATION_TYPE.FORCE, 32);

		// toVector normalizes the target, so (0,-1,0) plus a 0.1 sideways offset aims about 5.7
		// degrees off vertical. The right limbs lean toward lookSide and the left limbs lean away
		// from it.
		rightleg.toVector (-Vector3.up + Vector3.right * 0.1f * movement.lookSide, ANIMATION_TYPE.FORCE, 5);

		rightknee.toVector (-Vector3.up + Vector3.right * 0.1f * movement.lookSide, ANIMATION_TYPE.FORCE, 2);

		leftleg.toVector (-Vector3.up - Vector3.right * 0.1f * movement.lookSide, ANIMATION_TYPE.FORCE, 5);

		leftknee.toVector (-Vector3.up - Vector3.right * 0.1f * movement.lookSide, ANIMATION_TYPE.FORCE, 1);
	}

	public void RUN ()
	{
		if (!running) {
			running = true;
			standing = false;

			if (cRun != null)
				StopCoroutine(cRun);
			
			cRun = StartCoroutine (coroRun ());
		}
	}



	private IEnumerator coroRun ()
	{
		
		// A zero target stays zero after normalizing, so the cross product and the torque are both
		// zero, and the knees hang free under physics while running.
		rightknee.toVector (Vector3.zero, ANIMATION_TYPE.ACCELERATION, 5f);

		leftknee.toVector (Vector3.zero, ANIMATION_TYPE.ACCELERATION, 5f);

		hip.toVector (Vector3.up , ANIMATION_TYPE.ACCELERATION,5);

		neck.toVector (Vector3.up , ANIMATION_TYPE.ACCELERATION,5);
		
		while (running) {
			if(!movement.jumping)
			{				
				// Leg targets are taken relative to the hip's current down axis, so the stride
				// follows the tilt of the body. The right leg swings forward (6 times lookSide,
				// multiplier 12) and the left leg swings back (2 times lookSide).
				rightleg.toVector (-hip.transform.up + Vector3.right * 6 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,12);

				leftleg.toVector (-hip.transform.up - Vector3.right  * 2 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,6);
			}

			// Each wait is 0.32 / 3 ≈ 0.107 s, and a loop has four waits, so one full stride takes
			// about 0.43 s.
			yield return new WaitForSeconds(totalRunTime / phaseCount);

			if(!movement.jumping)
			{
				rightleg.toVector (-hip.transform.up , ANIMATION_TYPE.ACCELERATION,6);
				
				leftleg.toVector (-hip.transform.up , ANIMATION_TYPE.ACCELERATION,6);
			}
			else
			{
				rightleg.toVector (-hip.transform.up + Vector3.right * 6 * movement.lookSide , ANIMATION_TYPE.ACCELERATION,12);
				
				leftleg.toVector (-hip.transform.up - Vector3.right * 2 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,6);
			}

			yield return new WaitForSeconds(totalRunTime / phaseCount);

			if(!movement.jumping)
			{
				// This phase mirrors the first, so the left leg now leads with the stronger
				// multiplier.
				rightleg.toVector (-hip.transform.up - Vector3.right * 2 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,6);
				
				leftleg.toVector (-hip.transform.up + Vector3.right * 6 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,12);
			}

			yield return new WaitForSeconds(totalRunTime / phaseCount);

			if(!movement.jumping)
			{
				rightleg.toVector (-hip.transform.up , ANIMATION_TYPE.ACCELERATION,6);

				leftleg.toVector (-hip.transform.up , ANIMATION_TYPE.ACCELERATION,6);
			}
			else
			{
				rightleg.toVector (-hip.transform.up + Vector3.right * 6 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,12);
				
				leftleg.toVector (-hip.transform.up - Vector3.right * 2 * movement.lookSide, ANIMATION_TYPE.ACCELERATION,6);
			}

			yield return new WaitForSeconds(totalRunTime / phaseCount);
		}
	}

}
