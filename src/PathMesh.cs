using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Path mesh generates a procedural 3D ribbon given a 2D
/// list of Vectors.
/// </summary>

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class PathMesh : MonoBehaviour {

	//==================================================
	// PURPOSE: Gets called by Path.ComposeMesh(*)
	//==================================================
	public void Generate (List<Vector3> point) {
		Mesh temp = new Mesh();
		
		Vector3[] gizmoPosition = new Vector3[point.Count * 2];
		Vector2[] gizmoUV = new Vector2[point.Count * 2];
		Vector3[] gizmoNormal = new Vector3[point.Count * 2];

		for (int i = 0; i < point.Count; ++i) {
			
			Vector3 curDiff;
			// End points use a fixed horizontal offset rather than the path direction.
			if (i == 0 || i == point.Count - 1) {
				curDiff = Vector3.right;
			} else {
				// Gets the perpendicular difference this point.
				curDiff = point[i + 1] - point[i];
				curDiff.z = 0;
				curDiff.Normalize();
				float x = curDiff.x;
				float y = curDiff.y;
				curDiff.x = -1 * y;
				curDiff.y = x;
				curDiff.z = 0;
			}

			// Each point gets a vertex pair across the perpendicular, half the thickness either
			// side of offset. Thickness 1 with offset 0.5 gives 0 and 1.
			gizmoPosition[i * 2 + 0] = point[i] + curDiff * (offset + thickness / -2.0f);
			gizmoPosition[i * 2 + 1] = point[i] + curDiff * (offset + thickness / 2.0f);
			gizmoPosition[i * 2 + 0].z = zDepth;
			gizmoPosition[i * 2 + 1].z = zDepth;
			// V runs from Count*tiling at the first point down to tiling at the last. flipUV swaps
			// which side gets U 0 and U 1.
			gizmoUV[i * 2 + 0] = new Vector2((flipUV ? uvR : uvL)[i % 2].x, (point.Count - i) * tiling);
			gizmoUV[i * 2 + 1] = new Vector2((flipUV ? uvL : uvR)[i % 2].x, (point.Count - i) * tiling);
			gizmoNormal[i * 2 + 0] = Vector3.back;
			gizmoNormal[i * 2 + 1] = Vector3.back;
		}

		// Two triangles per segment. An empty list gives a negative array size.
		int[] gizmoTriangle = new int[(point.Count - 1) * 2 * 3];

		for (int i = 0; i < gizmoTriangle.Length / 6; ++i) {
			// Segment i uses vertices 2i to 2i+3.
			gizmoTriangle[i * 6 + 0] = i * 2 + 0;
			gizmoTriangle[i * 6 + 1] = i * 2 + 1;
			gizmoTriangle[i * 6 + 2] = i * 2 + 2;

			gizmoTriangle[i * 6 + 3] = i * 2 + 2;
			gizmoTriangle[i * 6 + 4] = i * 2 + 1;
			gizmoTriangle[i * 6 + 5] = i * 2 + 3;
		}

		temp.vertices = gizmoPosition;
		temp.triangles = gizmoTriangle;
		temp.uv = gizmoUV;
		temp.normals = gizmoNormal;
		temp.name = "EdgeMesh";
		
		
		// Replaces the normals assigned above.
		temp.RecalculateNormals();
		// atm, triangles are facing backwards and normals are facing the back!

		GetComponent<MeshFilter>().mesh = temp;

		// The normals are negated and each triangle's first two indices swapped, so faces and
		// normals both turn over together.
		Vector3[] norms = temp.normals;
		for (int i = 0; i < norms.Length; ++i) {
			norms[i] = -norms[i];
		}
		temp.normals = norms;

		
		// Reverse triangle winding
		for (int i = 0; i < temp.subMeshCount; ++i) {
			
			int[] triangles = temp.GetTriangles(i);
			
			for (int n = 0; n < triangles.Length; n += 3) {
				int t = triangles[n];
				triangles[n] = triangles[n + 1];
				triangles[n + 1] = t;
			}
			
			temp.SetTriangles(triangles, i);
		}
	}

	#region serialize fields

	// Controls how thick the edge will be.
	public float thickness;

	// Controls the stick distance from the path.
	public float offset;			
	
	// Flips UVs to allow texture flipping on multi-directional edges
    public bool flipUV;				
    
    public float zDepth;

    public float tiling;

    // private vars
    Vector2[] uvL = new Vector2[]{Vector2.up, Vector2.zero};
	Vector2[] uvR = new Vector2[]{Vector2.one, Vector2.right};
	#endregion

}
