using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: sets the scene up, sends Start, Update and button clicks to it and prints
/// what the screen shows.
/// </summary>
public class Program
{
	/// <summary>
	/// The scene as the engine loads it; returns the controller object.
	/// </summary>
	public static GameObject setUpScene()
	{
		GameObject camera = new GameObject();
		GameObject regionTemplate = new GameObject();
		regionTemplate.AddComponent<SpriteRenderer>();
		regionTemplate.AddComponent<Region>();
		GameObject controllerObject = new GameObject();
		Controller controller = controllerObject.AddComponent<Controller>();
		controller._regionTemplate = regionTemplate;
		controller._mainCamera = camera;
		controllerObject.AddComponent<UI>();
		return controllerObject;
	}

	static void Main()
	{
		GameObject controllerObject = setUpScene();
		controllerObject.SendMessage("Start");
		printScreen();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			if (words.Length == 2 && (words[0] == "Horizontal" || words[0] == "Vertical"))
			{
				Input.axes[words[0]] = float.Parse(words[1], CultureInfo.InvariantCulture);
				controllerObject.SendMessage("Update");
				Input.axes.Clear();
			}
			else
			{
				controllerObject.SendMessage(line);
			}
			printScreen();
		}
	}

	/// <summary>
	/// The camera position, then one line per grid column with its regions bottom to top, each as
	/// the colour at the centre of the sprite it shows.
	/// </summary>
	static void printScreen()
	{
		Vector3 p = Controller.mainCamera.transform.position;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "camera {0} {1} {2}", p.x, p.y, p.z));
		foreach (var column in Map.regions.GroupBy(r => r.gameObject.transform.position.x).OrderBy(c => c.Key))
		{
			Console.WriteLine(string.Join(" ", column.OrderBy(r => r.gameObject.transform.position.y).Select(r => hex(centreColor(r)))));
		}
	}

	public static Color centreColor(Region region)
	{
		Texture2D texture = region.gameObject.GetComponent<SpriteRenderer>().sprite.texture;
		return texture.GetPixels()[texture.height / 2 * texture.width + texture.width / 2];
	}

	static string hex(Color c)
	{
		return hexByte(c.r) + hexByte(c.g) + hexByte(c.b);
	}

	static string hexByte(float channel)
	{
		return ((int)Math.Round(Mathf.Clamp01(channel) * 255)).ToString("x2");
	}
}
