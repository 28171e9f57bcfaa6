/*
 * Starts the simulation and defines its social groups. Start copies inspector references into
 * statics, fills the biome list, seeds the shared animal-status Gaussian, runs the world generator
 * and recolours cultures, and Update pans the camera from axis input. Every SocialGroup carries
 * seven linked opinion Gaussians. Cultures form a tree: split hands a culture's regions and
 * countries to two children. Separatism moves culturally closer regions into a new Country.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class Controller : MonoBehaviour
{
	/// <summary>
	/// Start reads index 2 as sea and index 6 as ice, so inserting a biome before them changes
	/// those picks.
	/// </summary>
	public static List<Biome> biomes = new List<Biome>();

	public enum MapMode
	{
		Terrain,
		Culture,
		Dev,
		Country
	};

	public static HashSet<Culture> primaryCultures = new HashSet<Culture>();
	public static HashSet<Culture> cultures = new HashSet<Culture>();
	public static HashSet<Culture> newCultures = new HashSet<Culture>();
	public static HashSet<Country> countries = new HashSet<Country>();
	public static HashSet<Country> newCountries = new HashSet<Country>();

	#region Inspector
	public GameObject _regionTemplate;
	/// <summary>
	/// Static twins of the inspector fields, set in Start so that static code such as Map.init can
	/// instantiate the template and move the camera.
	/// </summary>
	public static GameObject regionTemplate;
	public GameObject _mainCamera;
	public static GameObject mainCamera;
	#endregion

	void Start()
	{
		initNonStaticObjects();
		biomes.Add(new Biome("forest", 1000, 10, 50, 0.7f));
		biomes.Add(new Biome("mountains", 4000, 0, 30, 0.2f));
		biomes.Add(new Biome("sea", -100, 10, 80, 0.0f));
		biomes.Add(new Biome("desert", 100, 40, 0, 0.2f));
		biomes.Add(new Biome("marsh", 0, 20, 100, 0.3f));
		biomes.Add(new Biome("plains", 0, 20, 40, 1.0f));
		biomes.Add(new Biome("ice", 0, -10, 30, 0.0f));
		sea = biomes[2];
		ice = biomes[6];
		// Must exist before any SocialGroup is built, since every Opinions constructor derives
		// from it; its mean is uniform in [-1, 1) and its std is 0.4.
		animalStatus = new Gaussian(Helper.getRandom() * 2 - 1, 0.4f);
		WorldGenerator.gen(25, 13);
		Culture.recolorAllCultures();
	}
	void initNonStaticObjects()
	{
        regionTemplate = _regionTemplate;
        mainCamera = _mainCamera;
    }

	void Update()
	{
		Vector3 tmp = mainCamera.transform.position;
		tmp.x += Input.GetAxis("Horizontal");
		tmp.y += Input.GetAxis("Vertical");
		mainCamera.transform.position = tmp;
	}

	public static Biome sea;
	public static Biome ice;
	public static Gaussian animalStatus;
}

public class Opinions
{
	public enum OpinionType
	{
		Animal_Status,
		Violence,
		Personal_Freedom,
		Political_Engagement,
		Toleration,
		Spirituality,
		Religious_Authority
	};

	public Gaussian[] values;

	/// <summary>
	/// Each derive takes one sample of its parent as the new mean and scales the parent std.
	/// Violence gets std 0.4 × 2 = 0.8, Spirituality 1.6, and Religious_Authority 0.8 × 0.5 + 1.6 ×
	/// 0.5 = 1.2. The Animal_Status slot holds the shared Controller object itself.
	/// </summary>
	public Opinions()
	{
		values = new Gaussian[System.Enum.GetNames(typeof(OpinionType)).Length];
		values[(int)OpinionType.Animal_Status] = Controller.animalStatus;
		values[(int)OpinionType.Violence] = Controller.animalStatus.derive(1, 2, 0);
		values[(int)OpinionType.Personal_Freedom] = Controller.animalStatus.derive(-0.5f, 2, 0.5f);
		values[(int)OpinionType.Political_Engagement] = Controller.animalStatus.derive(0.8f, 2, 0.2f);
		values[(int)OpinionType.Toleration] = values[(int)OpinionType.Violence].derive(0.8f, 2, 0.2f);
		values[(int)OpinionType.Spirituality] = values[(int)OpinionType.Political_Engagement].derive(-0.3f, 2, 0.8f);
		List<Triple<Gaussian, float, float>> list = new List<Triple<Gaussian, float, float>>();
		list.Add(new Triple<Gaussian, float, float>(values[(int)OpinionType.Political_Engagement], 0.5f, 0.5f));
		list.Add(new Triple<Gaussian, float, float>(values[(int)OpinionType.Spirituality], -0.5f, 0.5f));
		values[(int)OpinionType.Religious_Authority] = Gaussian.derive(list, 0);
	}

	Opinions(Gaussian[] values)
	{
		this.values = values;
	}

	public Opinions getVariant()
	{
		Gaussian[] newValues = new Gaussian[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			// Coefficients 1, 1 keep the std and resample each mean around itself, so a child's
			// opinions drift from the parent's by one clamped draw each.
			newValues[i] = values[i].derive(1, 1, 0);
		}
		return new Opinions(newValues);
	}

	// Transforms [-1 => 1]
	// into [0% => 100%]
	public float getRebellionProba()
	{
		return values[(int)OpinionType.Political_Engagement].getRandom()/2+0.5f;
	}

	// Returns a number between 0 and 1
	public float distance(Opinions other)
	{
		float distance = 0.0f;
		for (int i = 0; i < values.Length; i++)
		{
			// Each squared gap can reach 4, so over seven opinions the sum can reach 28, and the
			// clamp turns every total above 1 into 1.
			distance += Mathf.Pow(values[i].mean - other.values[i].mean, 2);
		}
		return Mathf.Clamp01(distance);
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("Animal_Status : " + values[(int)OpinionType.Animal_Status].ToString() + '\n');
		sb.Append("Violence : " + values[(int)OpinionType.Violence].ToString() + '\n');
		sb.Append("Personal_Freedom : " + values[(int)OpinionType.Personal_Freedom].ToString() + '\n');
		sb.Append("Political_Engagement : " + values[(int)OpinionType.Political_Engagement].ToString() + '\n');
		sb.Append("Toleration : " + values[(int)OpinionType.Toleration].ToString() + '\n');
		sb.Append("Spirituality : " + values[(int)OpinionType.Spirituality].ToString() + '\n');
		sb.Append("Religious_Authority : " + values[(int)OpinionType.Religious_Authority].ToString() + '\n');
		return sb.ToString();
	}
}

public class SocialGroup
{
	public Color color;
	public Opinions opinions;
	public HashSet<Region> regions = new HashSet<Region>();

	public SocialGroup()
	{
		color = new Color(0, 0, 0);
		opinions = new Opinions();
	}
}

public class Culture : SocialGroup
{
	public Culture parent = null;
	public HashSet<Culture> children = new HashSet<Culture>();
	public HashSet<Country> countries = new HashSet<Country>();

	// Creates a primary culture
	public Culture() : base()
	{
		Controller.cultures.Add(this);
		Controller.primaryCultures.Add(this);
		Debug.Log(this);
	}

	// Creates a culture from another
	public Culture(Culture parent) : base()
	{
		this.parent = parent;
		parent.children.Add(this);
		// The base constructor built fresh opinions; here they are replaced by a variant of the
		// parent's, and the parent's colour is copied until the next recolour.
		opinions = parent.opinions.getVariant();
		color = parent.color;
		Controller.newCultures.Add(this);
	}

	public void split()
	{
		Debug.Assert(this.regions.Count > 2);

		// Create two cultures
		Culture c1 = new Culture(this);
		Culture c2 = new Culture(this);

		#region Sets the directions of the two sub-cultures
		Region ref1 = null;
		Region ref2 = null;

		// The first two regions in set enumeration order become the poles that the two children
		// grow from.
		foreach (Region r in this.regions)
		{
			if (ref1 == null)
				ref1 = r;
			else if (ref2 == null)
				ref2 = r;
			else
				break;
		}
		#endregion

		#region Directs the cultures towards each direction, and removes the splitted culture
		foreach (Region r in this.regions)
		{
			// Ties go to c2. setCulture adds to the child's set without removing from this one, so
			// the loop leaves the set it walks unchanged, and the Clear below is what empties it.
			if (ref1.distance(r) < ref2.distance(r))
				r.setCulture(c1);
			else
				r.setCulture(c2);
		}

		this.regions.Clear();
		#endregion

		// Each country goes to whichever child holds more of its regions; ties, including none on
		// either side, go to c2.
		foreach (Country C in countries)
		{
			int countC1 = 0;
			int countC2 = 0;

			foreach (Region r in C.regions)
			{
				if (r.culture == c1)
					countC1++;
				else if (r.culture == c2)
					countC2++;
			}

			if (countC1 > countC2)
				C.setMainCulture(c1);
			else
				C.setMainCulture(c2);
		}
		countries.Clear();

		Debug.Assert(this.regions.Count == 0);
		foreach (Region r in Map.regions)
			Debug.Assert(r.culture != this);
	}

	public float distance(Culture other)
	{
		if (other == this)
			return 0;
		return opinions.distance(other.opinions);
	}

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(color.ToString() + '\n');
		sb.Append("Opinion : " + '\n');
		sb.Append(opinions.ToString() + '\n');
		return sb.ToString();
	}

	public static void recolorAllCultures()
	{
		List<Culture> l = new List<Culture>();
		foreach (Culture c in Controller.primaryCultures)
		{
			DFS(c, l);
			// Twenty empty slots after each tree keep trees apart in hue: a lone tree with four
			// leaves makes 24 slots, giving hues 0, 1/24, 2/24 and 3/24.
			for (int i = 0; i < 20; i++)
			{
				l.Add(null);
			}
		}
		for (int i = 0; i < l.Count; i++)
		{
			if (l[i] != null)
			{
				l[i].color = Color.HSVToRGB((float)i / l.Count, 0.7f, 0.8f);
			}
		}
	}

	private static void DFS(Culture current, List<Culture> list)
	{
		// Only leaves are listed, so inner cultures keep their old colour. An inner culture must
		// hold no regions, which split ensures by clearing them.
		if (current.children.Count == 0)
		{
			list.Add(current);
		}
		else
		{
			Debug.Assert(current.regions.Count == 0);
			foreach (Culture next in current.children)
			{
				DFS(next, list);
			}
		}
	}
}

public class Religion : SocialGroup
{
}
public class Country : SocialGroup
{
	public Country(Culture mainCulture) : base()
	{
		setMainCulture(mainCulture);
		Controller.newCountries.Add(this);
	}

	private Culture _mainCulture = null;
	public Culture mainCulture
	{
		get
		{
			return _mainCulture;
		}
	}
	public void setMainCulture(Culture mainCulture)
	{
		_mainCulture = mainCulture;
		mainCulture.countries.Add(this);
	}

	public void separatism(Region separatistRegion)
	{
		Country newCountry = new Country(separatistRegion.culture);

		// Iterates a copy because setCountry removes regions from this country's set.
		HashSet<Region> regionsCopy = new HashSet<Region>(regions);

		foreach (Region x in regionsCopy)
		{
			// A region moves when its culture is under half as far from the separatist culture as
			// from the main culture. Distances 0.1 and 0.4 move it (0.1 < 0.2), and a region of
			// the main culture never moves.
			if (x.culture.distance(separatistRegion.culture) < .5f * x.culture.distance(mainCulture))
				x.setCountry(newCountry);
		}
		// When nothing qualified, as when the separatist culture is the main culture, the
		// separatist region moves alone so the new country is never empty.
		if (newCountry.regions.Count == 0)
		{
			separatistRegion.setCountry(newCountry);
		}
		Debug.Assert(newCountry.regions.Count >= 1);
	}

	public static void recolorAllCountries()
	{
		int i = 0;
		foreach (Country c in Controller.countries)
		{
			c.color = Color.HSVToRGB((float)i / Controller.countries.Count, 0.7f, 0.8f);
			i++;
		}
	}
}
