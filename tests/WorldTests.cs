/*
 * Starts one shared scene with the console program's own set-up and tests the started map, camera
 * panning, map modes, biome choice, neighbours and hexagon sprites against it. The world lives in
 * statics, and some tests change shared state (Input.axes, the camera, a private texture) and then
 * restore it. For that reason parallel test runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene from the start's own set-up, sent Start once; the scripts keep the world in statics.
/// </summary>
static class World
{
	/// <summary>
	/// A static readonly initializer, so Start runs once per test process, on the first use of
	/// World from any test class.
	/// </summary>
	public static readonly GameObject controllerObject = start();

	static GameObject start()
	{
		GameObject controllerObject = Program.setUpScene();
		controllerObject.SendMessage("Start");
		return controllerObject;
	}

	/// <summary>
	/// The started grid indexed by column and row, read back from the region positions.
	/// </summary>
	public static Region[,] grid()
	{
		Region[,] grid = new Region[25, 13];
		foreach (Region r in Map.regions)
		{
			Vector3 p = r.gameObject.transform.position;
			// The row is y in region heights minus 0.25, rounded: a region at 3.5 heights gives
			// round(3.25) = 3, and one at 3 heights gives round(2.75) = 3.
			grid[(int)Math.Round(p.x / Region.compressedWidth), (int)Math.Round(p.y / Region.height - 0.25f)] = r;
		}
		return grid;
	}
}

public class WorldTests
{
	[Fact]
	public void startBuildsAPeopledWorld()
	{
		Assert.NotNull(World.controllerObject);
		Assert.Equal(25 * 13, Map.regions.Count);
		Vector3 sum = new Vector3();
		foreach (Region r in Map.regions)
		{
			sum += r.gameObject.transform.position;
			Assert.NotNull(r.biome);
			if (r.biome.habitability > 0)
			{
				Assert.NotNull(r.culture);
				Assert.NotNull(r.country);
				Assert.Contains(r.culture, Controller.primaryCultures);
				Assert.Contains(r.country, Controller.countries);
				Assert.NotEqual(new Color(0, 0, 0), r.culture.color);
				Assert.NotEqual(new Color(0, 0, 0), r.country.color);
			}
		}
		Assert.NotEmpty(Controller.countries);
		Vector3 camera = Controller.mainCamera.transform.position;
		// The camera is expected at the mean region position in x and y, to three decimals.
		Assert.Equal(sum.x / Map.regions.Count, camera.x, 3);
		Assert.Equal(sum.y / Map.regions.Count, camera.y, 3);
	}

	[Fact]
	public void updatePansTheCameraByTheHeldAxes()
	{
		// The camera is read here through the component's field and below through
		// Controller.mainCamera, so the checks hold only if both name the same object.
		Vector3 before = World.controllerObject.GetComponent<Controller>()._mainCamera.transform.position;
		try
		{
			Input.axes["Horizontal"] = 1;
			World.controllerObject.SendMessage("Update");
			Assert.Equal(before.x + 1, Controller.mainCamera.transform.position.x, 4);
			Input.axes.Clear();
			Input.axes["Vertical"] = -1;
			World.controllerObject.SendMessage("Update");
			// Horizontal was cleared, so this second Update must leave x where the first one put
			// it.
			Assert.Equal(before.x + 1, Controller.mainCamera.transform.position.x, 4);
			Assert.Equal(before.y - 1, Controller.mainCamera.transform.position.y, 4);
		}
		finally
		{
			Input.axes.Clear();
			Controller.mainCamera.transform.position = before;
		}
	}

	[Fact]
	public void mapModeButtonsRedrawEveryRegion()
	{
		Assert.NotNull(World.controllerObject);
		World.controllerObject.SendMessage("setCultureMapMode");
		foreach (Region r in Map.regions)
			Assert.Equal(r.culture == null ? new Color(0, 0, 0) : r.culture.color, Program.centreColor(r));
		World.controllerObject.SendMessage("setTerrainMapMode");
		foreach (Region r in Map.regions)
			Assert.Same(r.biome.sprite, r.gameObject.GetComponent<SpriteRenderer>().sprite);
		World.controllerObject.SendMessage("setDevMapMode");
		foreach (Region r in Map.regions)
			Assert.Equal(new Color(r.development / 20f, 0, 0), Program.centreColor(r));
		World.controllerObject.SendMessage("setCountryMapMode");
		foreach (Region r in Map.regions)
			Assert.Equal(r.country == null ? new Color(0, 0, 0) : r.country.color, Program.centreColor(r));
	}

	[Fact]
	public void assignBiomeTakesIceThenSeaThenTheNearestBiome()
	{
		Assert.NotNull(World.controllerObject);
		Region r = new GameObject().AddComponent<Region>();
		r.temperature = 0.29f;
		r.altitude = 0.9f;
		// A temperature of 0.29 at a high altitude gives ice, and an altitude of 0.49 at 0.5 gives
		// sea, so ice is decided before sea. The last case passes raw values through the normalize
		// functions.
		r.assignBiome();
		Assert.Equal("ice", r.biome.name);
		r.temperature = 0.5f;
		r.altitude = 0.49f;
		r.assignBiome();
		Assert.Equal("sea", r.biome.name);
		r.altitude = Biome.normalizeAltitude(100);
		r.temperature = Biome.normalizeTemperature(40);
		r.humidity = Biome.normalizeHumidity(0);
		r.assignBiome();
		Assert.Equal("desert", r.biome.name);
	}

	[Fact]
	public void neighboursWrapEastWestAndSlantByColumnParity()
	{
		Assert.NotNull(World.controllerObject);
		Region[,] g = World.grid();
		// Column 0 wraps to column 24 and takes its side neighbours in rows 5 and 4, while column
		// 3 takes them in rows 5 and 6.
		Assert.Equal(new HashSet<Region> { g[24, 5], g[1, 5], g[24, 4], g[1, 4], g[0, 4], g[0, 6] }, g[0, 5].nghs);
		Assert.Equal(new HashSet<Region> { g[2, 5], g[4, 5], g[2, 6], g[4, 6], g[3, 4], g[3, 6] }, g[3, 5].nghs);
		// Rows do not wrap, so a region on row 0 or 12 loses the side neighbours that would lie
		// off the grid, leaving three.
		Assert.Equal(new HashSet<Region> { g[1, 0], g[3, 0], g[2, 1] }, g[2, 0].nghs);
		Assert.Equal(new HashSet<Region> { g[2, 12], g[4, 12], g[3, 11] }, g[3, 12].nghs);
	}

	[Fact]
	public void hexaSpriteRecoloursOnlyTheRedAndIsCachedByColour()
	{
		// This private static texture feeds getHexaSprite and is read by reflection; it is shared,
		// so the finally block puts its pixels back.
		Texture2D defaultTexture = (Texture2D)typeof(Helper).GetField("defaultTexture", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Color[] original = defaultTexture.GetPixels();
		try
		{
			Color[] pixels = defaultTexture.GetPixels();
			pixels[0] = new Color(0.9f, 0.2f, 0.2f);
			defaultTexture.SetPixels(pixels);
			Color blue = new Color(0.1f, 0.2f, 0.9f);
			Sprite sprite = Helper.getHexaSprite(blue);
			Color[] result = sprite.texture.GetPixels();
			// Pixel 0, set above to an off-red, must come out unchanged, while pixel 1 takes the
			// requested colour.
			Assert.Equal(new Color(0.9f, 0.2f, 0.2f), result[0]);
			Assert.Equal(blue, result[1]);
			// Color is a record struct, so an equal new value finds the cached sprite, while a
			// blue of 0.8 makes another.
			Assert.Same(sprite, Helper.getHexaSprite(new Color(0.1f, 0.2f, 0.9f)));
			Assert.NotSame(sprite, Helper.getHexaSprite(new Color(0.1f, 0.2f, 0.8f)));
		}
		finally
		{
			defaultTexture.SetPixels(original);
		}
	}
}
