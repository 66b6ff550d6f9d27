/*
 * Describes one bonus entry; entries compare and sort by their probability.
 */
using System;
using UnityEngine;

[Serializable]
public class BonusItem : IComparable
{
	public int ID;

	[Range(0,100)]
	public float ProbabilityPercent;

	public float Angle;

	/// <summary>
	/// Scales to 0–1, so 25 percent gives 0.25.
	/// </summary>
	public float Percent { get { return ProbabilityPercent/100f;} }	

	public int CompareTo( object obj )
	{
		return this.Percent.CompareTo(((BonusItem)obj).Percent);
	}
}
