/*
 * Casts a ray each physics step along this object's forward axis. If it hits autoWalkCollider
 * within rayDistance, it toggles auto-walk on the controller of the object named "AutoWalk - FPC"
 * and swaps the collider's texture. Update keeps the collider's yaw fixed relative to this
 * object's yaw. toggleing and executedTime form a cooldown, so looking steadily at the collider
 * does not flip the state every step.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoWalkToggle : MonoBehaviour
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

	public int yRot;

	public float yOffset;

	public AutoWalkToggle()
	{
		rayDistance = 2;
		timeToWait = 2f;
		yOffset = 180;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Yaw is cut to whole degrees before yOffset is added, so yaw 30.7 puts the collider at
		// 210.
		yRot = (int)transform.eulerAngles.y;
		autoWalkCollider.transform.eulerAngles = new Vector3(0, yRot + yOffset, 0);
	}

	public virtual void FixedUpdate()
	{
		currentTime = Time.time;
		// The lock clears only once more than timeToWait seconds (default 2) have passed since the
		// last toggle. After a toggle at 10.0, a hit at 12.0 is still ignored and one at 12.1
		// toggles again.
		if (!(currentTime - executedTime <= timeToWait))
		{
			toggleing = false;
		}
		Ray camRay = new Ray(transform.position, transform.forward);
		RaycastHit hit = default(RaycastHit);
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
			walking = !walking;
			// The controller is looked up by name on every toggle. walking is this script's own
			// copy of the state and only chooses the texture below.
			FPSInputController INPUT = (FPSInputController)GameObject.Find("AutoWalk - FPC").GetComponent(typeof(FPSInputController));
			INPUT.toggleAutoWalk();
			if (walking)
			{
				autoWalkCollider.renderer.material.mainTexture = TextureWalking;
			}
			else
			{
				autoWalkCollider.renderer.material.mainTexture = TextureNotWalking;
			}
		}
	}

	public virtual void Main()
	{
	}
}
