/*
 * Serializable record of a generation type, a boss pack ID and an ID.
 */
using System;

[Serializable]
public class GenerationData
{
    public GenerationType GenerationType;
    public int BossPackID;
    public int ID;
}
