/*
 * Each frame turns every direct child toward the object named OVRCameraController. That object is
 * found once at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class GrassController : MonoBehaviour
{
	private Transform target;

	public virtual void Start()
	{
		// The lookup happens only once, so the camera rig must already exist when this object
		// starts.
		target = GameObject.Find("OVRCameraController").transform;
	}

	public virtual void Update()
	{
		if (target != null)
		{
			foreach (Transform child in transform)
			{
				child.LookAt(target);
			}
		}
	}

	public virtual void Main()
	{
	}
}
