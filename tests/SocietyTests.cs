/*
 * Tests culture splitting, separatism, opinion distances and draws, Gaussian derivation and
 * ModifHashSet removal on small hand-built cultures, countries and regions. Each culture comes
 * from a helper that first touches World, so the shared scene has been started before any Culture
 * is created.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Works on its own cultures, countries and regions beside the started world.
/// </summary>
public class SocietyTests
{
	static Region region(uint w, uint h, Culture culture, Country country)
	{
		Region r = new GameObject().AddComponent<Region>();
		r.setPos(w, h);
		r.setCulture(culture);
		r.setCountry(country);
		return r;
	}

	/// <summary>
	/// A primary culture whose every opinion has this mean.
	/// </summary>
	static Culture culture(float mean)
	{
		// Reading the field runs World's static initializer, which builds and starts the scene
		// once; the assert is there to force that.
		Assert.NotNull(World.controllerObject);
		Culture c = new Culture();
		for (int i = 0; i < c.opinions.values.Length; i++)
			c.opinions.values[i] = new Gaussian(mean, 0.1f);
		return c;
	}

	[Fact]
	public void splitSharesRegionsByDistanceToTwoSeeds()
	{
		Culture parent = culture(0);
		Country west = new Country(parent);
		Country east = new Country(parent);
		Region seed1 = region(0, 0, parent, west);
		Region seed2 = region(10, 0, parent, east);
		Region nearSeed1 = region(4, 0, parent, west);
		// The seeds sit at x 0 and 10, so the region at 4 is nearer the first, and this one at 5
		// lies halfway; the test expects it to go to the second seed's culture.
		Region tie = region(5, 0, parent, west);
		Region nearSeed2 = region(9, 1, parent, east);

		parent.split();

		Culture c1 = seed1.culture;
		Culture c2 = seed2.culture;
		Assert.Equal(new HashSet<Culture> { c1, c2 }, parent.children);
		Assert.Equal(new HashSet<Region> { seed1, nearSeed1 }, c1.regions);
		Assert.Equal(new HashSet<Region> { seed2, tie, nearSeed2 }, c2.regions);
		Assert.Empty(parent.regions);
		Assert.Same(c1, west.mainCulture);
		Assert.Same(c2, east.mainCulture);

		Culture.recolorAllCultures();
		// The parent is left with no regions and is expected to stay black, while each child gets
		// its own non-black colour.
		Assert.Equal(new Color(0, 0, 0), parent.color);
		Assert.NotEqual(new Color(0, 0, 0), c1.color);
		Assert.NotEqual(new Color(0, 0, 0), c2.color);
		Assert.NotEqual(c1.color, c2.color);
	}

	[Fact]
	public void separatismTakesTheRegionsCloserToTheSeparatistCulture()
	{
		Culture main = culture(0);
		Culture separatist = culture(0.4f);
		Country country = new Country(main);
		Region rebel = region(0, 0, separatist, country);
		// The opinion means are 0 for main and 0.4 for the separatist. This region's 0.35 is
		// nearer the separatist and the next one's 0.1 nearer main, so only this one follows the
		// rebel.
		Region near = region(1, 0, culture(0.35f), country);
		Region far = region(2, 0, culture(0.1f), country);
		Region loyal = region(3, 0, main, country);

		country.separatism(rebel);

		Country free = rebel.country;
		Assert.NotSame(country, free);
		Assert.Same(free, near.country);
		Assert.Equal(new HashSet<Region> { rebel, near }, free.regions);
		Assert.Equal(new HashSet<Region> { far, loyal }, country.regions);

		// A region of the main culture qualifies no one, so it alone leaves.
		country.separatism(loyal);
		Assert.Equal(new HashSet<Region> { loyal }, loyal.country.regions);
		Assert.Equal(new HashSet<Region> { far }, country.regions);
	}

	[Fact]
	public void opinionsStayInTheirRanges()
	{
		Culture wide = culture(1);
		for (int i = 0; i < wide.opinions.values.Length; i++)
			wide.opinions.values[i] = new Gaussian(1, 5);
		Culture opposite = culture(-1);
		Assert.Equal(0, wide.distance(wide));
		Assert.Equal(1, wide.distance(opposite));
		Assert.InRange(culture(0.2f).distance(culture(0.1f)), 0.069f, 0.071f);
		// The std of 5 set above is far wider than -1..1, and each of the 100 passes expects
		// variant means and the rebellion probability to stay in range.
		for (int n = 0; n < 100; n++)
		{
			foreach (Gaussian g in wide.opinions.getVariant().values)
				Assert.InRange(g.mean, -1, 1);
			Assert.InRange(wide.opinions.getRebellionProba(), 0, 1);
		}
	}

	[Fact]
	public void deriveClampsTheMeanAndSumsTheWeightedStds()
	{
		List<Triple<Gaussian, float, float>> sources = new List<Triple<Gaussian, float, float>>();
		sources.Add(new Triple<Gaussian, float, float>(new Gaussian(1, 0), 3, 1));
		sources.Add(new Triple<Gaussian, float, float>(new Gaussian(-1, 0.5f), 0, 0.5f));
		// The expected std 0.25 equals 0 × 1 + 0.5 × 0.5, each std times its triple's last value.
		Assert.Equal("N(1, 0.25)", Gaussian.derive(sources).ToString());
		Assert.Equal("N(-1, 0)", new Gaussian(1, 0).derive(-3, 2).ToString());
	}

	[Fact]
	public void modifHashSetRemoveTakesTheElementOut()
	{
		ModifHashSet<int> set = new ModifHashSet<int>();
		// 1 goes straight into hashSet and 2 through Add; removing both must leave both inner sets
		// empty.
		set.hashSet.Add(1);
		set.Add(2);
		set.Remove(1);
		set.Remove(2);
		Assert.Empty(set.hashSet);
		Assert.Empty(set.newHashSet);
	}
}
