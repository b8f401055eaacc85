using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Poly mesh builds a flat wall piece from key points joined by
/// straight or curved segments, with a matching 2D collider.
/// </summary>

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer), typeof(PolygonCollider2D))]
public class PolyMeshDivey : MonoBehaviour {

	//==================================================
	// PURPOSE: Gets the outline in local space. A curved
	//			segment from keyPoints[i] to keyPoints[i+1]
	//			passes through curvePoints[i] and is sampled
	//			every curveDetail of t; a straight one gives
	//			only its key point.
	//==================================================
	public List<Vector3> GetEdgePoints () {
		List<Vector3> points = new List<Vector3>();

		for (int i = 0; i < keyPoints.Count; ++i) {
			if (isCurve[i] && i + 1 < keyPoints.Count) {
				Vector3 control = Bezier.Control(keyPoints[i], keyPoints[i + 1], curvePoints[i]);
				// t stops a thousandth of a step short of 1, so float error never samples
				// the end point, which is the next key point.
				for (int s = 0; s * curveDetail < 1 - curveDetail / 1000; ++s) {
					points.Add(Bezier.Curve(keyPoints[i], control, keyPoints[i + 1], s * curveDetail));
				}
			} else {
				points.Add(keyPoints[i]);
			}
		}
		return points;
	}

	//==================================================
	// PURPOSE: Triangulates the outline into the mesh.
	//==================================================
	public void BuildMesh () {
		Mesh temp = new Mesh();
		List<Vector3> points = GetEdgePoints();

		Vector2[] uv = new Vector2[points.Count];
		for (int i = 0; i < points.Count; ++i) {
			uv[i] = points[i];
		}

		// Cycle turns each wall piece 180 degrees about Y, so, as in PathMesh, each
		// triangle's winding is reversed to face the camera after that turn.
		int[] triangles = Triangulate.Points(points);
		for (int n = 0; n < triangles.Length; n += 3) {
			int t = triangles[n];
			triangles[n] = triangles[n + 1];
			triangles[n + 1] = t;
		}

		temp.vertices = points.ToArray();
		temp.triangles = triangles;
		temp.uv = uv;
		temp.name = "WallMesh";
		temp.RecalculateNormals();

		GetComponent<MeshFilter>().mesh = temp;
	}

	//==================================================
	// PURPOSE: Gives the collider the points as its
	//			outline.
	//==================================================
	public void UpdateCollider (List<Vector3> points) {
		Vector2[] outline = new Vector2[points.Count];
		for (int i = 0; i < points.Count; ++i) {
			outline[i] = points[i];
		}
		GetComponent<PolygonCollider2D>().points = outline;
	}

	#region serialize fields

	// The points the outline runs through.
	public List<Vector3> keyPoints = new List<Vector3>();

	// The point each curved segment passes through.
	public List<Vector3> curvePoints = new List<Vector3>();

	// Whether the segment from each key point is curved.
	public List<bool> isCurve = new List<bool>();

	// The step of t along a curve: smaller gives a smoother curve.
	public float curveDetail = 0.5f;
	#endregion

}
