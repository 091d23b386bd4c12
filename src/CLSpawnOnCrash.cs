/*
 * Bursts 70 particles from this object's particle system each time the assigned arrow raises its
 * crash event, subscribed in Start.
 */
using UnityEngine;

public class CLSpawnOnCrash : MonoBehaviour {

    public CLArrowController arrow;

    ParticleSystem _particleSystem;

	// Use this for initialization
	void Start () {

        _particleSystem = GetComponent<ParticleSystem>();
        arrow.arrowCrashed += delegate
        {
            _particleSystem.Emit(70);
        };
	}
}
