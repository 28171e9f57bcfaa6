/*
 * A map cell holding its grid position, climate values, biome, culture, country, development and
 * neighbour set. Culture and country change only through setCulture and setCountry, which add the
 * region to the group's set. setCountry also leaves the old country's set, while setCulture does
 * not leave the old culture's. assignBiome picks a biome from the climate values, and updateSprite
 * draws the region for a map mode.
 */
using System.Collections.Generic;
using UnityEngine;

// Minimal widths => 0.8f width, 1.39f height
// Column spacing => 0.6f width, 0.695f height
public class Region : MonoBehaviour
{
	public static float width = 0.8f;
	public static float compressedWidth = 0.6f;
	public static float height = 0.695f;

	public Biome biome;
	uint w, h;
	
	// 0: sea level or ocean, 1: everest mountain
	public float altitude = 0;

	// 0: ice lands, 0.5: average, 1: hollow earth heat
	public float temperature = 0;

	// 0: gobi desert, 0.5: average, 1:amazonian rainforrest
	public float humidity = 0;

	Culture _culture = null;

	public uint development = 0;
	Country _country = null;

	public HashSet<Region> nghs = new HashSet<Region>();

	public Culture culture
	{
		get
		{
			return _culture;
		}
	}
	public Country country
	{
		get
		{
			return _country;
		}
	}
	public void setPos(uint w, uint h)
	{
		this.w = w;
		this.h = h;
	}
	public float distance(Region other)
	{
		// Squared grid-index distance that ignores the half-cell column shift and the east–west
		// wrap; (0,0) to (3,4) gives 25.
		Vector2 diff = new Vector2((float)w - other.w, (float)h - other.h);
		return diff.sqrMagnitude;
	}

	public void setCulture(Culture culture)
	{
		_culture = culture;
		_culture.regions.Add(this);
	}

	public void setCountry(Country country)
	{
		if (_country != null) {
			_country.regions.Remove(this);
		}
		_country = country;
		_country.regions.Add(this);
	}

	public void assignBiome()
	{
		// Cold regions become ice before altitude is checked, so a cold low region is ice rather
		// than sea. Only warm, high regions reach the nearest-biome search, which can still return
		// sea or ice.
		if (temperature < 0.3f)
		{
			biome = Controller.ice;
		}
		else if (altitude < 0.5f)
		{ 
			biome = Controller.sea;
		}
		else
		{
			// Only a strictly smaller distance replaces the choice, so ties keep the earlier biome
			// in list order.
			float smallestValue = float.MaxValue;
			for (int i = 0; i < Controller.biomes.Count; i++)
			{
				var value = Controller.biomes[i].distance(altitude, temperature, humidity);
				if (value < smallestValue)
				{
					biome = Controller.biomes[i];
					smallestValue = value;
				}
			}
		}
	}

	public void updateSprite(Controller.MapMode mapMode)
	{
		switch (mapMode)
		{
			case Controller.MapMode.Terrain:
				this.gameObject.GetComponent<SpriteRenderer>().sprite = biome.sprite;
				break;
			case Controller.MapMode.Culture:
				if (culture == null)
				{
					this.gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(new Color(0, 0, 0));
				}
				else
				{
					this.gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(culture.color);
				}
				break;
			case Controller.MapMode.Dev:
				
				// Development 10 gives red 0.5 and 20 gives 1, and each distinct level caches its
				// own hex sprite.
				this.gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(new Color(development / 20f, 0, 0));
				break;
			case Controller.MapMode.Country:
				if (country == null)
				{
					this.gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(new Color(0, 0, 0));
				}
				else
				{
					this.gameObject.GetComponent<SpriteRenderer>().sprite = Helper.getHexaSprite(country.color);
				}
				break;
		}
	}
}
