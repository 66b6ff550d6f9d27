/*
 * An empty MonoBehaviour: attaching it adds no behaviour to an object.
 */
using UnityEngine;

public class Smooth_Follow : MonoBehaviour {
}
