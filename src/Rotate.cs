/*
 * Adds Vertical1 and Horizontal1 axis input to stored pitch and yaw, then writes both onto the
 * local rotation. Roll is left as it is.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
	private float yRot;

	private float xRot;

	public virtual void Update()
	{
		// Steps are per frame and not scaled by deltaTime. At 60 fps, full input turns 90 degrees
		// per second.
		xRot += Input.GetAxis("Vertical1") * 1.5f;
		yRot += Input.GetAxis("Horizontal1") * 1.5f;
		Vector3 angles = transform.localEulerAngles;
		angles.x = xRot;
		transform.localEulerAngles = angles;
		angles = transform.localEulerAngles;
		angles.y = yRot;
		transform.localEulerAngles = angles;
	}

	public virtual void Main()
	{
	}
}
