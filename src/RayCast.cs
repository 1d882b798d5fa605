/*
 * Each physics step casts a ray along this object's forward axis, up to rayDistance. A hit on
 * autoWalkCollider toggles auto-walk on the FPSInputController of the object named "First Person
 * Controller" and swaps the collider's texture. A timeToWait lock stops repeated toggles while the
 * ray stays on the collider. Unlike AutoWalkToggle, it does not rotate the collider.
 */
using System;
using UnityEngine;

[Serializable]
public class RayCast : MonoBehaviour
{
	public GameObject autoWalkCollider;

	public int rayDistance;

	public bool toggleing;

	public float executedTime;

	public float currentTime;

	public float timeToWait;

	public Texture TextureWalking;

	public Texture TextureNotWalking;

	public bool walking;

	public RayCast()
	{
		rayDistance = 2;
		timeToWait = 2f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
		currentTime = Time.time;
		// With timeToWait 2, a toggle at 5.0 blocks every hit until the time passes 7.0.
		if (!(currentTime - executedTime <= timeToWait))
		{
			toggleing = false;
		}
		Ray camRay = new Ray(transform.position, transform.forward);
		RaycastHit hit = default(RaycastHit);
		// Raycast reports only the nearest hit, so any collider in front of autoWalkCollider
		// blocks the toggle.
		if (Physics.Raycast(camRay, out hit, rayDistance))
		{
			if (hit.collider.gameObject == autoWalkCollider)
			{
				toggleAutoWalk();
			}
		}
	}

	public virtual void toggleAutoWalk()
	{
		if (!toggleing)
		{
			executedTime = Time.time;
			toggleing = true;
			// walking starts false, so the first toggle shows TextureWalking.
			walking = !walking;
			FPSInputController INPUT = (FPSInputController)GameObject.Find("First Person Controller").GetComponent(typeof(FPSInputController));
			INPUT.toggleAutoWalk();
			if (walking)
			{
				autoWalkCollider.renderer.material.mainTexture = TextureWalking;
			}
			else
			{
				autoWalkCollider.renderer.material.mainTexture = TextureNotWalking;
			}
			Debug.Log("toggle");
		}
	}

	public virtual void Main()
	{
	}
}
