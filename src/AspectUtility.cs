/*
 * At Awake, sets the attached camera's viewport to a centered rectangle that keeps the
 * m_x_aspect:m_y_aspect ratio inside the current screen, adding bars on two sides.
 */
using UnityEngine;

public class AspectUtility : MonoBehaviour {
	
	public float m_x_aspect = 4f;
	public float m_y_aspect = 3f;
	
	void Awake() {
		Camera camera = GetComponent<Camera>();
		Rect ar = calcAspect(m_x_aspect, m_y_aspect);
		camera.rect = ar;
	}
	
	public Rect calcAspect(float width, float height) {
		float target_aspect = width / height;
		
		float window_aspect = (float)Screen.width / (float)Screen.height;
		
		// Example: a 16:9 screen against 4:3 gives scale 1.333, so the else branch sets width 0.75
		// and x 0.125.
		float scale = window_aspect / target_aspect;
		
		Rect r = new Rect(0, 0, 1.0f, 1.0f);
		// A scale below 1 means the screen is narrower than the target, so the viewport keeps full
		// width and is centered vertically.
		if(1.0f > scale) {
			r.x = 0;
			r.y = (1.0f - scale) / 2.0f;
			r.width = 1.0f;
			r.height = scale;
		} else {
			float rate = 1.0f / scale;
			r.x = (1.0f - rate) / 2.0f;
			r.y = 0;
			r.width = rate;
			r.height = 1.0f;
		}
		return r;
	}
}
