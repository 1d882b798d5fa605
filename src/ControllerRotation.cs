using System;
using UnityEngine;

[Serializable]
public class ControllerRotation : MonoBehaviour
{
	private CharacterMotor motor;

	public GameObject camera_;

	public virtual void Start()
	{
	}

	/// <summary>
	/// Overwrites the yaw every frame with the camera's, discarding any yaw set elsewhere.
	/// </summary>
	public virtual void Update()
	{
		this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x, this.camera_.transform.eulerAngles.y, this.transform.eulerAngles.z);
	}

	public virtual void Main()
	{
	}
}
