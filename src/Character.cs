/*
 * Each frame eases this object's rotation toward FollowTarget's. It cross-fades to Walk or Idle
 * depending on whether the controller's speed exceeds 0.2.
 */
using System;
using UnityEngine;

[Serializable]
public class Character : MonoBehaviour
{
	public CharacterController Controller;

	public Transform FollowTarget;

	public virtual void Update()
	{
		transform.rotation = Quaternion.Slerp(transform.rotation, FollowTarget.rotation, Time.deltaTime * 10);
		// A speed of exactly 0.2 still counts as idle, and the 0.2 s fade keeps the switch smooth.
		if (!(Controller.velocity.magnitude <= 0.2f))
		{
			animation.CrossFade("Walk", 0.2f);
		}
		else
		{
			animation.CrossFade("Idle", 0.2f);
		}
	}

	public virtual void Main()
	{
	}
}
