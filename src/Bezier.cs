using UnityEngine;

/// <summary>
/// Help create curve paths.
/// http://forum.unity3d.com/threads/98927-Transform-position-with-Bezier/page2
/// </summary>

public static class Bezier {

	// curve math for the position (x)
	public static float Curve (float from, float control, float to, float t) {
		// Quadratic Bezier. t=0 gives from, t=1 gives to, and t=0.5 gives (from + 2·control +
		// to)/4.
		return from * (1 - t) * (1 - t) + control * 2 * (1 - t) * t + to * t * t;
	}

	// curve math for the vector3 position versions
	public static Vector3 Curve (Vector3 from, Vector3 control, Vector3 to, float t) {
		from.x = Curve(from.x, control.x, to.x, t);
		from.y = Curve(from.y, control.y, to.y, t);
		from.z = Curve(from.z, control.z, to.z, t);
		return from;
	}

	// calculate the curvature control point given two points and the real curvature control point
	public static Vector3 Control (Vector3 from, Vector3 to, Vector3 curve) {
		// from and to must differ, or the direction is zero.
		Vector3 line = Vector3.Normalize(to - from);
		float dist = Vector3.Dot(line, curve - from);
		
		Vector3 nearest = from + line * dist;
		
		// Doubles curve's offset from the line. If curve projects onto the midpoint, the curve
		// passes through it at t=0.5.
		return nearest + (curve - nearest) * 2;
	}

}
