/*
 * Keeps the unlocked locations; UnlockLocation skips ones already present, so repeated unlocks add
 * nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class World
{
	public List<LocationName> UnlockedLocations;

	public World()
	{
		UnlockedLocations = new List<LocationName>();
	}

	public void UnlockLocation(LocationName location)
	{
		if (!UnlockedLocations.Contains(location))
		{
			UnlockedLocations.Add(location);
		}
	}
}
