/*
 * An empty behaviour with no-op Start, Update and Main.
 */
using System;
using UnityEngine;

[Serializable]
public class StartScript : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
