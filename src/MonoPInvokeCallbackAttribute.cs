/*
 * Marker attribute, found by name for native callbacks; it stores nothing.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
	public MonoPInvokeCallbackAttribute(System.Type type) {}
}
