using System;
using UnityEngine;

[Serializable]
public class ControllerRotation : MonoBehaviour
{
	/// <summary>
	/// Overwrites the rotation every frame, discarding any rotation set elsewhere.
	/// </summary>
	private CharacterMotor motor;

	public GameObject camera_;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.camera_.transform.eulerAngles.y, this.transform.eulerAngles.z);
	}

	public virtual void Main()
	{
	}
}
