/*
 * Static flags for music, sound and restart, shared across all scenes.
 */
using UnityEngine;

public class GlobalValue : MonoBehaviour 
{
    public static bool isMusic = true;
    public static bool isSound = true;
    public static bool isRestart = false;
}
