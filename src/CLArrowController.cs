using System;
using UnityEngine;

public class CLArrowController : MonoBehaviour {
    public enum State { ALIVE, DEAD }

    /// <summary>The circle the arrow sits on.</summary>
    public CLCircleController circle;

    public event Action arrowCrashed;

    private State arrowState;

    /// <summary>
    /// Becoming DEAD raises arrowCrashed.
    /// </summary>
    public State ArrowState {
        get { return arrowState; }
        set {
            arrowState = value;
            if (value == State.DEAD && arrowCrashed != null) {
                arrowCrashed();
            }
        }
    }
}
