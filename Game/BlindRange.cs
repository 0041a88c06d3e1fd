/*
 * Holds a balance band from minBalance to maxBalance with a list of fixed blind values.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlindRange
{
	
	
	public long minBalance ;
	public long maxBalance ;
	
	public List<long> lstFixedValue = new List<long>();
	
	public BlindRange()
	{}

	public BlindRange(long minBlc, long maxBlc, List<long> lstFixedValue)
	{
		this.minBalance = minBlc;
		this.maxBalance = maxBlc;
		// The caller's list replaces the default empty list as is, so it may be null.
		this.lstFixedValue = lstFixedValue;
	}
}
