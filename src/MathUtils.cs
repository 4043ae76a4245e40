/*
 * Random helpers over one shared System.Random: normal turns two uniform draws into a Gaussian
 * sample by the Box-Muller transform, and coin returns true when a draw exceeds 0.5.
 */
using System;
using UnityEngine;

public static class MathUtils
{
	static System.Random m_random = new System.Random();

	public static float normal(float mean, float stdDev)
	{
		double u1 = m_random.NextDouble();
		double u2 = m_random.NextDouble();
		double z = Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Sin(2.0 * Math.PI * u2);
		return (float)(mean + stdDev * z);
	}

	public static bool coin()
	{
		double u1 = m_random.NextDouble();
		return (u1 > 0.5);
	}
}
