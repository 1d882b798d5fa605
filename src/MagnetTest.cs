/*
 * An empty behaviour: Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class MagnetTest : MonoBehaviour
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
