/*
 * Builds and walks a fixed rotation of four locations. Initialize creates the pool and marks the
 * profile's saved locations as unlocked. It then orders them so that Basic and Hard types
 * alternate, unlocked ones first, and shows the first one through BackgroundController.
 * NextLocation steps along the rotation, unlocking and saving each location it reaches, and wraps
 * to the start after the last; the timer calls pass through to whichever location is current.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocationController : Zenject.IInitializable
{
    private readonly ResourceLoader _resourceLoader;
    
    private LocationPool _locationPool;
    private readonly ObjectPoolSystem _poolSystem;
    private readonly BackgroundController _backgroundController;
    private Profile _profile;

    private LinkedList<Location> _locationRotation;
    /// <summary>
    /// Node in _locationRotation whose Next link gives the order NextLocation follows; it is null
    /// until Initialize runs.
    /// </summary>
    private LinkedListNode<Location> _currentLocation;

    public LocationController(ResourceLoader resourceLoader, ObjectPoolSystem poolSystem, Profile profile)
    {
        _profile = profile;
        _poolSystem = poolSystem;
        _resourceLoader = resourceLoader;
        _backgroundController = new BackgroundController(resourceLoader, _poolSystem);
    }

    public Location CurrentLevel => _currentLocation.Value;

    public void Initialize()
    {
        CreateLocationPool();
        UpdateQueueLocation();
        _currentLocation = _locationRotation.First;
        _backgroundController.Initialize(_currentLocation.Value);
    }

    public void StartLocationTimer()
    {
        _currentLocation.Value.StartLocationTimer();
    }

    public void StopLocationTimer()
    {
        _currentLocation.Value.StopLocationTimer();
    }

    private void CreateLocationPool()
    {
        _locationRotation = new LinkedList<Location>();

        _locationPool = new LocationPool
        {
            {LocationName.Mountain, new MountainLocation(_backgroundController, _resourceLoader)},
            {LocationName.Volcano, new VolcanoLocation(_backgroundController, _resourceLoader)},
            {LocationName.Forest, new ForestLocation(_backgroundController, _resourceLoader)},
            {LocationName.Desert, new DesertLocation(_backgroundController, _resourceLoader)}
        };

        Debug.Log(_profile.World.UnlockedLocations);

        // Every saved name has to match one of the four entries, because First throws when none
        // matches.
        foreach (var name in _profile.World.UnlockedLocations)
        {
            _locationPool.Values
                        .First(location => location.Name == name).Access = LocationAccess.Unlock;
        }
    }
    
    private void UpdateQueueLocation()
    {
        var unlockedLocations = _locationPool.Values.Where(location => location.Access == LocationAccess.Unlock)
            .ToList();

        var lockedLocations = _locationPool.Values.Where(location => location.Access == LocationAccess.Lock)
            .ToList();

        // Each pass moves one location into the rotation, so the loop ends once all of them are
        // placed.
        var count = unlockedLocations.Count + lockedLocations.Count;

        while (_locationRotation.Count != count)
        {
            if (unlockedLocations.Count != 0)
            {
                _locationRotation.AddLast(GetNecessaryLocation(_locationRotation, unlockedLocations));
            }
            else
            {
                _locationRotation.AddLast(GetNecessaryLocation(_locationRotation, lockedLocations));
            }
        }
    }

    public Location FirstLocation()
    {
        // Jumps back without disabling the current location or enabling the first one; the first
        // location is only reset.
        _currentLocation = _locationRotation.First;

        _currentLocation.Value.Resetlocation();

        return _currentLocation.Value;
    }

    public Location NextLocation()
    {
        // At the end the rotation wraps to the first location, which is not unlocked or saved
        // again.
        if (_currentLocation.Next == null)
        {
            SwitchLocation(_locationRotation.First);
            return _currentLocation.Value;
        }

        SwitchLocation(_currentLocation.Next);

        if (_currentLocation.Value.Access == LocationAccess.Lock)
        {
            _currentLocation.Value.Access = LocationAccess.Unlock;
        }

        // Saved to the profile every time, also for a location that was already unlocked.
        _profile.World.UnlockLocation(_currentLocation.Value.Name);

        return _currentLocation.Value;
    }

    private void SwitchLocation(LinkedListNode<Location> location)
    {
        // Returning early avoids disabling and re-enabling a location that stays current.
        if (_currentLocation == location)
        {
            return;
        }

        _currentLocation.Value.DisableLocation();

        _currentLocation = location;

        _currentLocation.Value.EnableLocation();
    }

    private Location GetNecessaryLocation(
        LinkedList<Location> locationRotation,
        List<Location> locations)
    {
        // The wanted type is the other one than that of the last location queued, Basic first.
        var necessaryType = locationRotation.Count != 0
            ? locationRotation.Last.Value.Type == LocationType.Basic ? LocationType.Hard : LocationType.Basic
            : LocationType.Basic;

        // The list is searched in order. With unlocked A Basic, B Basic and C Hard, successive
        // calls give A, then C (Hard after Basic), then B, because no Hard is left and the first
        // remaining entry is taken.
        var necessaryLocation = locations.FirstOrDefault(location => location.Type == necessaryType);

        if (necessaryLocation == null)
        {
            necessaryLocation = locations.First();
        }

        // Removing the pick shrinks the source list. The caller relies on this to move on to
        // locked locations once the unlocked ones run out.
        locations.Remove(necessaryLocation);

        return necessaryLocation;
    }

    private List<Location> RandomSort(List<Location> location)
    {
        for (var i = 0; i < location.Count; i++)
        {
            // Random.Range with ints excludes the upper bound, so the index lies in 0..i. Each
            // element is swapped with one at or before it, which shuffles the list in place; the
            // same list is returned.
            var randomIndex = UnityEngine.Random.Range(0, i + 1);
            var tmp = location[randomIndex];

            location[randomIndex] = location[i];
            location[i] = tmp;
        }

        return location;
    }
}

/// <summary>
/// Location lookup keyed by LocationName.
/// </summary>
class LocationPool : Dictionary<LocationName, Location>
{
}
