using UnityEngine;

public static partial class Scenes
{
    static void JumpUp() { MainCamera(); Obj("PlayService").AddComponent<PlayserviceSupport>(); }

    static void DoneFall() { MainCamera(); Obj("PlayService").AddComponent<PlayserviceSupport>(); }
}
