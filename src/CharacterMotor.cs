using System;
using UnityEngine;

/// <summary>
/// The player's motor; nothing reads or sets it yet.
/// </summary>
[Serializable]
public class CharacterMotor : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
