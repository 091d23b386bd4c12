/*
 * Holds the player's counters and per-mask values in one class marked serializable, so binary
 * formatting can store it.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
class SaveData
{
    public int nDiamond = 0;
    public int nLastScore = 0;
    public int nBestScore = 0;
    public int nMovieDelay = 0;
    public int nCurrentMask = 0;
    /// <summary>
    /// One int slot per mask, 41 slots created with every new instance.
    /// </summary>
    public int[] listIsHaveMask = new int[41];
};
