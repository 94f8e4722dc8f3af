/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;
using BR;

public class ResetCtrl : MonoBehaviour {
}
