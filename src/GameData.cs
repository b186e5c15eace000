/*
 * Serializable holder for the data of every round.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{         
    public RoundData[] allRoundData;             
}
