/*
 * Builds the hex grid of regions. Each cell instantiates the region template, with odd columns
 * shifted half a cell up, and samples altitude, temperature and humidity from Perlin noise at
 * separate offsets. It then picks a biome and terrain sprite and adds the region to the shared
 * set. Finally the camera is centred over the grid and each region is linked to its neighbours,
 * wrapping east–west but not north–south.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map
{
	static Vector2 altitudePerlinOffset = new Vector2(1, 0);
	static Vector2 temperaturePerlinOffset = new Vector2(100, 0);
	static Vector2 humidityPerlinOffset = new Vector2(0, 100);

	public Map()
	{
	}

	public static HashSet<Region> regions = new HashSet<Region>();

	public static void init(uint width, uint height)
	{
		// Sets the global noise scale for every later Helper.getPerlinValue call, not only this
		// map's.
		Helper.perlinCoeff = new Vector2(2, 2);
		Region[,] tmp = new Region[width, height];
		Vector3 averagePos = new Vector3();
		for (uint w = 0; w < width; w++)
		{
			for (uint h = 0; h < height; h++)
			{
				float shift = w % 2 == 0 ? 0 : Region.height / 2; // shifts by half a region at odd columns
				Vector3 position = new Vector3(w * Region.compressedWidth, h * Region.height + shift, 0);
				Region newRegion = GameObject.Instantiate(Controller.regionTemplate, position, Quaternion.identity).GetComponent<Region>();

				newRegion.altitude = Helper.getPerlinValue(w / (float)width, h / (float)height, altitudePerlinOffset);
				// Temperature peaks mid-grid and falls toward the top and bottom rows: north_south
				// 0.5 gives 1 and 0 or 1 gives 0, before up to 0.3 of noise is added and the
				// result clamped.
				float north_south = (h / (float)(height - 1));
				float temperaturePerlin = Helper.getPerlinValue(w / (float)width, h / (float)height, temperaturePerlinOffset);
				newRegion.temperature = Mathf.Clamp01(-Mathf.Pow(north_south * 2 - 1, 2) + 1 + temperaturePerlin * 0.3f);
				newRegion.humidity = Helper.getPerlinValue(w / (float)width, h / (float)height, humidityPerlinOffset);
				newRegion.assignBiome();
				newRegion.updateSprite(Controller.MapMode.Terrain);
				regions.Add(newRegion);

				tmp[w, h] = newRegion;
				newRegion.setPos(w, h);
				averagePos += position;
			}
		}
		 
		// Move Camera
		averagePos.z = -width * height;
		// z was set to minus width times height before this division, so the camera lands at z =
		// -1 over the mean cell position.
		Controller.mainCamera.transform.position = averagePos / (width * height);

		// Assign neighbours
		for (uint w = 0; w < width; w++)
		{
			// Adding width before subtracting keeps the uint column index from wrapping below
			// zero, and the modulo joins the first and last columns.
			for (uint h = 0; h < height; h++)
			{
				// East
				tmp[w, h].nghs.Add(tmp[(w + width - 1) % width, h]);
				// West
				tmp[w, h].nghs.Add(tmp[(w + width + 1) % width, h]);

				// Even column => Down slanted nghs exist
				if (w % 2 == 0)
				{
					// NW
					if (h >= 1)
					{
						// Neighbouring columns sit half a cell higher, so the diagonal partners
						// are rows h and h-1; row h was already added.
						tmp[w, h].nghs.Add(tmp[(w + width - 1) % width, h - 1]);
						// SW
						tmp[w, h].nghs.Add(tmp[(w + width + 1) % width, h - 1]);
					}
				}
				// Odd column => Up slanted nghs exist  
				else
				{
					// NW
					if (h < height - 1)
					{
						tmp[w, h].nghs.Add(tmp[(w + width - 1) % width, h + 1]);
						// SW
						tmp[w, h].nghs.Add(tmp[(w + width + 1) % width, h + 1]);
					}
				}
				// Straight nghs
				// North
				if (h >= 1)
				{
					tmp[w, h].nghs.Add(tmp[w, h - 1]);
				}
				// South
				if (h < height - 1)
				{
					tmp[w, h].nghs.Add(tmp[w, h + 1]);
				}
			}
		}
	}
}
