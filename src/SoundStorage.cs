/*
 * Asset holding sound and music clips keyed by enum names, mixer snapshots and groups, plus a
 * check that no name repeats within either list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu]
public class SoundStorage : ScriptableObject
{
    public List<SoundNode> soundNodes;
    public List<MusicNode> musicNodes;

    public AudioMixerSnapshot SnapshotDefault;
    public AudioMixerSnapshot SnapshotLowpass;
    
    public AudioMixerGroup GroupIngame;
    public AudioMixerGroup GroupUI;

    public bool IsValid
    {
        get
        {
            // Names are compared as ints, so two names sharing a numeric value count as
            // duplicates.
            var soundNodeIndices = soundNodes.Select(x => (int) x.name).ToList();
            var musicNodeIndices = musicNodes.Select(x => (int) x.name).ToList();
            return IsUnique(soundNodeIndices) && IsUnique(musicNodeIndices);
        }
    }

    /// <summary>
    /// Returns false at the first repeat, and an empty list passes; e.g. 2, 5, 2 fails on the third
    /// entry.
    /// </summary>
    private bool IsUnique(List<int> indices)
    {
        List<int> uniqueIndices = new List<int>();

        foreach (int index in indices)
        {
            if (!uniqueIndices.Contains(index))
            {
                uniqueIndices.Add(index);
            }
            else
            {
                return false;
            }
        }

        return true;
    }
}

[Serializable]
public class SoundNode
{
    public SoundName name;
    public AudioClip clip;
}

[Serializable]
public class MusicNode
{
    public MusicName name;
    public AudioClip clip;
}
