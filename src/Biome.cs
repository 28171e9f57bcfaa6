/*
 * Describes a terrain type by altitude, temperature and humidity. The constructor rescales these
 * three so they share a roughly 0-to-1 scale, and it loads the biome's sprite from a PNG named
 * after the biome. distance gives the squared gap from the biome to a point already in that scale.
 */
using UnityEngine;

public class Biome
{
	public string name;

	float altitude;
	float temperature;
	float humidity;

	// The more, the more efficient are the (citi)cultivators on this biome 
	public float habitability;
	public Sprite sprite = null;

	public Biome(string name, float altitude, float temperature, float humidity, float habitability)
	{
		this.name = name;
		this.altitude = normalizeAltitude(altitude);
		this.temperature = normalizeTemperature(temperature);
		this.humidity = normalizeHumidity(humidity);
		this.habitability = habitability;
		sprite = Helper.loadSprite("Assets/Biomes/" + name + ".png");
	}

	public static float normalizeAltitude(float altitude)
	{
		// Maps -5000..5000 to 0..1, so forest's 1000 gives 0.6.
		return (altitude + 5000) / 10000;
	}

	public static float normalizeTemperature(float temperature)
	{
		return (temperature + 20) / 70;
	}
	public static float normalizeHumidity(float humidity)
	{
		return humidity / 100;
	}

	public float distance(float altitude, float temperature, float humidity)
	{
		Vector3 v = new Vector3();
		v.x = (this.altitude - altitude);
		v.y = (this.temperature - temperature);
		v.z = (this.humidity - humidity);
		return v.sqrMagnitude;
	}
}
