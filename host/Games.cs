using UnityEngine;

public static partial class Scenes
{
    static void HopIn() { MainCamera(); }

    static void JumpUp() { MainCamera(); }

    static void DoneFall() { MainCamera(); }
}
