/*
 * Button handlers that redraw every region in Map.regions with the sprite for the chosen map mode,
 * all through the shared static setMapMode.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
	public void setTerrainMapMode()
	{
		setMapMode(Controller.MapMode.Terrain);
	}

	public void setCultureMapMode()
	{
		setMapMode(Controller.MapMode.Culture);
	}

	public void setDevMapMode()
	{
		setMapMode(Controller.MapMode.Dev);
	}

    public void setCountryMapMode()
    {
        setMapMode(Controller.MapMode.Country);
    }

	public static void setMapMode(Controller.MapMode mapMode)
	{
		foreach (Region region in Map.regions)
		{
			region.updateSprite(mapMode);
		}
	}
}
