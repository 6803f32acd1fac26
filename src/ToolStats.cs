/*
 * A component that holds a single settable LifeTime value.
 */
using UnityEngine;

public class ToolStats : MonoBehaviour {
    public float LifeTime { get; set; }
}
