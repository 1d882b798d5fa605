using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RandomAnimationStart : MonoBehaviour
{
	public virtual void Awake()
	{
		// Starts the default clip at a random point so copies play out of step.
		animation[RuntimeServices.op_Addition(string.Empty, animation.clip.name)].normalizedTime = UnityEngine.Random.Range(0, 1f);
	}

	public virtual void Main()
	{
	}
}
