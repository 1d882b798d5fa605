/*
 * The G key toggles grass: terrain detail density and the CustomGrass object switch on or off
 * together, and grass starts off. The density used when grass is on comes from the quality level
 * read at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyboardInput : MonoBehaviour
{
	public GameObject CustomGrass;

	private bool Grass;

	private float DensityLevel;

	public KeyboardInput()
	{
		DensityLevel = 1f;
	}

	public virtual void Start()
	{
		Grass = false;
		int CurrentQuality;
		CurrentQuality = QualitySettings.GetQualityLevel();
		// Levels 0 to 5 map to 0, 0.2, 0.4, 0.6, 1 and 1. Any other level keeps the constructor's
		// default of 1.
		switch (CurrentQuality)
		{
			case 0:
				DensityLevel = 0;
				break;
			case 1:
				DensityLevel = 0.2f;
				break;
			case 2:
				DensityLevel = 0.4f;
				break;
			case 3:
				DensityLevel = 0.6f;
				break;
			case 4:
				DensityLevel = 1f;
				break;
			case 5:
				DensityLevel = 1f;
				break;
		}
		// Grass starts hidden whatever the quality level, and the first G press shows it.
		Terrain.activeTerrain.detailObjectDensity = 0;
		CustomGrass.SetActive(false);
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("g"))
		{
			if (Grass)
			{
				Grass = false;
				Terrain.activeTerrain.detailObjectDensity = 0;
				CustomGrass.SetActive(false);
			}
			else
			{
				Grass = true;
				Terrain.activeTerrain.detailObjectDensity = DensityLevel;
				CustomGrass.SetActive(true);
			}
		}
	}

	public virtual void Main()
	{
	}
}
