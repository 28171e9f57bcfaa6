using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene from the start's own set-up, sent Start once; the scripts keep the world in statics.
/// </summary>
static class World
{
	public static readonly GameObject controllerObject = start();

	static GameObject start()
	{
		GameObject controllerObject = Program.setUpScene();
		controllerObject.SendMessage("Start");
		return controllerObject;
	}
}

public class WorldTests
{
	[Fact]
	public void startBuildsAPeopledWorld()
	{
		Assert.NotNull(World.controllerObject);
		Assert.Equal(25 * 13, Map.regions.Count);
		foreach (Region r in Map.regions)
		{
			Assert.NotNull(r.biome);
			if (r.biome.habitability > 0)
			{
				Assert.NotNull(r.culture);
				Assert.NotNull(r.country);
				Assert.NotEqual(new Color(0, 0, 0), r.culture.color);
			}
		}
		Assert.NotEmpty(Controller.countries);
	}
}
