using UnityEngine;

public static partial class Scenes
{
    static void DoneFall() { MainCamera(); Obj("PlayService").AddComponent<PlayserviceSupport>(); }
}
