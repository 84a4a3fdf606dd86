/*
 * A UnityEvent carrying a GameObject, serializable for Inspector wiring.
 */
using UnityEngine;
using UnityEngine.Events;

namespace MagneticScrollView
{
	[System.Serializable]
    public class SelectionChangeEvent : UnityEvent<GameObject> { }
}
