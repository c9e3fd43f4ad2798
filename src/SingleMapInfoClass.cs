/*
 * Holds one map's name, id, best time kept as a string, and open flag, each behind a plain get/set
 * property.
 */
using UnityEngine;

public class SingleMapInfoClass
{
	string skuName;
	string skuID;
	string highestTime;
	bool mapOpen;

	public string name
	{
		set{ skuName = value; }
		get{ return skuName; }
	}
	
	public string id
	{
		set{ skuID = value; }
		get{ return skuID; }
	}

	public string maxTime
	{
		set{ highestTime = value; }
		get{ return highestTime; }
	}

	public bool isOpen
	{
		set{ mapOpen = value; }
		get{ return mapOpen; }
	}
}
