using System;
using UnityEngine;

[Serializable]
public class FPSInputController : MonoBehaviour
{
	public float speed;

	public bool walking;

	private CharacterController controller;

	public FPSInputController()
	{
		speed = 1.5f;
	}

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public virtual void Update()
	{
		// Walks along the facing, kept on the ground; standing, it moves by nothing, so the
		// controller's velocity falls to 0.
		Vector3 direction = transform.forward;
		direction.y = 0;
		controller.Move(walking ? direction.normalized * speed * Time.deltaTime : Vector3.zero);
	}

	public virtual void toggleAutoWalk()
	{
		walking = !walking;
	}

	public virtual void Main()
	{
	}
}
