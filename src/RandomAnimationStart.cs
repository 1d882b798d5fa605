/*
 * On Awake, jumps the default animation clip to a random point in its cycle, so several copies
 * start at different phases.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomAnimationStart : MonoBehaviour
{
	public virtual void Awake()
	{
		// Range(0, 1f) uses the float overload, so the result can be any value from 0 to 1, not
		// only 0.
		animation[animation.clip.name].normalizedTime = UnityEngine.Random.Range(0, 1f);
	}

	public virtual void Main()
	{
	}
}
