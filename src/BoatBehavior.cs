/*
 * Steers the object around the Waypoint array in a loop. Each physics step it turns toward the
 * current waypoint, forces pitch to 270 and roll to 0, and moves forward at Speed. Once it is
 * within 5 units it moves on to the next waypoint and wraps back to the first.
 */
using System;
using UnityEngine;

[Serializable]
public class BoatBehavior : MonoBehaviour
{
	public Transform[] Waypoint;

	public float Speed;

	public float TurnSpeed;

	private int CurrentWaypoint;

	public virtual void Start()
	{
		CurrentWaypoint = 0;
	}

	public virtual void FixedUpdate()
	{
		Vector3 relative = Waypoint[CurrentWaypoint].position - transform.position;
		// t is Time.time * TurnSpeed / 1000, and Slerp clamps it to 1. With TurnSpeed 100, t is
		// 0.5 at 5 s, and from 10 s on the boat faces the waypoint at once.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relative.normalized), Time.time * (TurnSpeed / 1000));
		Vector3 angles = transform.localEulerAngles;
		angles.x = 270;
		transform.localEulerAngles = angles;
		angles = transform.localEulerAngles;
		angles.z = 0;
		transform.localEulerAngles = angles;
		// With pitch 270 the boat's own -up is its heading.
		transform.Translate((-Vector3.up) * Time.deltaTime * Speed, Space.Self);
		float distance = Vector3.Distance(Waypoint[CurrentWaypoint].position, transform.position);
		// Any distance below 5 advances the index.
		if (!(distance >= 5))
		{
			CurrentWaypoint++;
			if (CurrentWaypoint >= Waypoint.Length)
			{
				CurrentWaypoint = 0;
			}
		}
	}

	public virtual void Main()
	{
	}
}
