using System.Collections.Generic;
using UnityEngine;

public class WorldGenerator
{
	/// <summary>
	/// Builds the map, then gives each group of connected habitable regions one primary culture and
	/// one country of it, with a development that follows the biome's habitability.
	/// </summary>
	public static void gen(uint width, uint height)
	{
		Map.init(width, height);

		HashSet<Region> settled = new HashSet<Region>();
		foreach (Region start in Map.regions)
		{
			if (start.biome.habitability <= 0 || settled.Contains(start))
				continue;

			Culture culture = new Culture();
			Country country = new Country(culture);
			Queue<Region> queue = new Queue<Region>();
			queue.Enqueue(start);
			settled.Add(start);
			while (queue.Count > 0)
			{
				Region r = queue.Dequeue();
				r.setCulture(culture);
				r.setCountry(country);
				r.development = (uint)(20 * r.biome.habitability);
				foreach (Region n in r.nghs)
				{
					if (n.biome.habitability > 0 && settled.Add(n))
						queue.Enqueue(n);
				}
			}
		}

		Controller.countries.UnionWith(Controller.newCountries);
		Controller.newCountries.Clear();
		Country.recolorAllCountries();
	}
}
