/*
 * Points the object along its recent motion. Every Rate seconds it stores the displacement since
 * the last sample as Heading. Each frame it eases a look-at point toward ten Heading-lengths ahead
 * and faces that point.
 */
using System;
using UnityEngine;

[Serializable]
public class Butterfly : MonoBehaviour
{
	private Vector3 OldPosition;

	public float Rate;

	public GameObject VisualMesh;

	private float NextHeading;

	private Vector3 Heading;

	private Vector3 LookAtPos;

	private float NextWingFlap;

	private int WingPos;

	public Butterfly()
	{
		Rate = 0.35f;
		WingPos = 1;
	}

	public virtual void Start()
	{
		OldPosition = transform.position;
		NextHeading = Time.time;
	}

	public virtual void Update()
	{
		if (!(Time.time <= NextHeading))
		{
			NextHeading = Time.time + Rate;
			// With Rate 0.35, Heading is the movement over about the last 0.35 s, and it is zero
			// while the object is still.
			Heading = transform.position - OldPosition;
			OldPosition = transform.position;
		}
		Debug.DrawRay(transform.position, Heading * 10, Color.green);
		// The factor deltaTime * 5 smooths sudden heading changes over a fraction of a second
		// instead of snapping.
		LookAtPos = Vector3.Lerp(LookAtPos, transform.position + Heading * 10, Time.deltaTime * 5);
		transform.LookAt(LookAtPos);
	}

	public virtual void Main()
	{
	}
}
