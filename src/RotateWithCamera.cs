/*
 * Each frame sets this object's yaw to camera_'s yaw plus yOffset, with pitch and roll set to
 * zero.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateWithCamera : MonoBehaviour
{
	public GameObject camera_;

	public int yRot;

	public float yOffset;

	public RotateWithCamera()
	{
		yOffset = 180;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// The camera yaw is cut to whole degrees before the offset, so yaw 45.9 gives 225.
		yRot = (int)camera_.transform.eulerAngles.y;
		transform.eulerAngles = new Vector3(0, yRot + yOffset, 0);
	}

	public virtual void Main()
	{
	}
}
