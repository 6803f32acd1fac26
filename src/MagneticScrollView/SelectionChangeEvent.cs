/*
 * A serializable UnityEvent with a GameObject argument, so its listeners can be assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MagneticScrollView
{
    [System.Serializable]
    public class SelectionChangeEvent : UnityEvent<GameObject>
    {

    }
}
