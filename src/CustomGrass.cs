/*
 * Declares a private Transform and an empty Main, and has no per-frame behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomGrass : MonoBehaviour
{
	private Transform target;

	public virtual void Main()
	{
	}
}
