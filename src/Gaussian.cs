/*
 * Models a normal distribution whose samples are clamped to [-1, 1] and builds new distributions
 * from existing ones. derive draws one sample per parent and adds each sample times its mean
 * weight into the new mean. It adds each parent std times its std weight into the new std, then
 * adds optional uniform noise and clamps only the mean.
 */
using System.Collections.Generic;
using UnityEngine;

public class Gaussian
{
	private float _mean;
	private float std;

	public Gaussian(float mean, float std)
	{
		this._mean = mean;
		this.std = std;
	}

	public static Gaussian derive(List<Triple<Gaussian, float, float>> coeffs, float flatRandomCoeff = 0)
	{
		float mean = 0;
		float std = 0;
		for (int i = 0; i < coeffs.Count; i++)
		{
			var x = coeffs[i]._0.getRandom();
			mean += x * coeffs[i]._1;
			std += coeffs[i]._0.std * coeffs[i]._2;
		}
		mean += (Helper.getRandom() * 2 - 1) * flatRandomCoeff;
		return new Gaussian(Mathf.Clamp(mean, -1, 1), std);
	}

	public float mean
	{
		get
		{
			return _mean;
		}
	}
	public float getRandom()
	{
		return Mathf.Clamp(_mean + std * Helper.getNormalRandom(), -1, 1);
	}

	public Gaussian derive(float coeffMean, float coeffStd, float flatRandomCoeff = 0)
	{
		var list = new List<Triple<Gaussian, float, float>>();
		list.Add(new Triple<Gaussian, float, float>(this, coeffMean, coeffStd));
		return derive(list, flatRandomCoeff);
	}

	public override string ToString()
	{
		return "N(" + _mean + ", " + std + ")";
	}
}
