/*
 * Each physics step moves the object by a velocity of sin(fTime) times move_x_dist, move_y_dist
 * and move_z_dist, so it sways back and forth around where it started. CurveSpeed sets how fast
 * the sway cycles, and Start also caps the frame rate at 60.
 */
using System;
using UnityEngine;

[Serializable]
public class move_animate : MonoBehaviour
{
	public float CurveSpeed;

	public float MoveSpeed;

	public float move_x_dist;

	public float move_y_dist;

	public float move_z_dist;

	public float fTime;

	public Vector3 vLastPos;

	public move_animate()
	{
		CurveSpeed = 2;
		MoveSpeed = 1;
	}

	public virtual void Start()
	{
		fTime = 0;
		vLastPos = Vector3.zero;
		vLastPos = transform.position;
		Application.targetFrameRate = 60;
	}

	public virtual void FixedUpdate()
	{
		vLastPos = transform.position;
		fTime += Time.deltaTime * CurveSpeed;
		// One full cycle lasts 2π / CurveSpeed seconds, about 3.14 s at the default 2. Over a
		// cycle the sine velocity integrates back to about zero net movement.
		Vector3 curvedSpeed = new Vector3(Mathf.Sin(fTime) * move_x_dist, Mathf.Sin(fTime) * move_y_dist, Mathf.Sin(fTime) * move_z_dist);
		Vector3 moving = new Vector3(MoveSpeed, MoveSpeed, 0);
		transform.position = transform.position + curvedSpeed * Time.deltaTime;
	}

	public virtual void Main()
	{
	}
}
