/*
 * Re-raises 2D trigger callbacks as events: entries are passed on for every collider, while exits
 * are raised only for colliders whose layer is in _layerMask.
 */
using UnityEngine;
using System;

public class CLTriggerDetector : MonoBehaviour {

    public LayerMask _layerMask;

    public event Action<Collider2D> TriggerEnterEvent;

    public event Action<Collider2D> TriggerExitEvent;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (TriggerEnterEvent != null)
        {
            TriggerEnterEvent(other);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (!_layerMask.ContainsLayer(other.gameObject.layer))
        {
            return;
        }

        if (TriggerExitEvent != null)
        {
            TriggerExitEvent(other);
        }
    }

}
