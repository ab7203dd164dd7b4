/*
 * Resets TraceData's passed-vehicle count to zero when this object awakes.
 */
using UnityEngine;

public class TraceInit : MonoBehaviour {

    void Awake()
    {
        TraceData.Initialization();
    }
}
