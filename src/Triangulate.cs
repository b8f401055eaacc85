/*
 * Triangulates a simple polygon by ear clipping in the XY plane, ignoring z. Points orders the
 * vertex indices counterclockwise using the signed area from Area. It then repeatedly asks Snip
 * whether three consecutive remaining vertices form an ear, using InsideTriangle to check that no
 * other vertex lies within it. Each ear is recorded and its middle vertex removed until only two
 * vertices remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// System.Vector2 <=> Vector3 given points.
/// http://wiki.unity3d.com/index.php?title=Triangulator
/// </summary>

public static class Triangulate {

	//==================================================
	// PURPOSE: Triangulates a list of points.			
	//==================================================
	public static int[] Points (List<Vector3> points) {
		
		List<int> indices = new List<int>();

		int n = points.Count;
		// Fewer than three points yield an empty array.
		if (n < 3) return indices.ToArray();
		
		int[] V = new int[n];
		// A positive shoelace area means counterclockwise. The unit square listed as
		// (0,0),(1,0),(1,1),(0,1) gives 1, so its indices keep their order.
		if (Area(points) > 0) {
			for (int v = 0; v < n; v++)
				V[v] = v;
		} else {
			for (int v = 0; v < n; v++)
				V[v] = (n - 1) - v;
		}
		
		int nv = n;
		// Counts attempts left before giving up; 2*nv tries without finding an ear return the
		// triangles found so far.
		int count = 2 * nv;
		
		for(int m = 0, v = nv - 1; nv > 2; ) {
			// If we loop, it is  error
			if (0 >= (count--)) return indices.ToArray();
			
			// Next triangle we take three verticies u, v, and w
			int u = v;
			if (nv <= u) u = 0;
			v = u + 1;
			if (nv <= v) v = 0;
			int w = v + 1;
			if (nv <= w) w = 0;
			
			// If it is a valid ear
			if (Snip(points, u, v, w, nv, V)) {
				int a, b, c, s, t;
				a = V[u];
				b = V[v];
				c = V[w];
				indices.Add(a);
				indices.Add(b);
				indices.Add(c);
				++m;
				// then remove it
				for (s = v, t = v + 1; t < nv; s++, t++) V[s] = V[t]; nv--;
				// and reset the count
				count = 2 * nv;
			}
		}
		indices.Reverse();
		return indices.ToArray();
	}

	private static float Area (List<Vector3> points) {
		
		int n = points.Count;
		float A = 0;
		
		for (int p = n - 1, q = 0; q < n; p = q++) {
			Vector3 Pval = points[p];
			Vector3 Qval = points[q];
			A += Pval.x * Qval.y - Qval.x * Pval.y;
		}
		
		return (A * 0.5f);
	}

	private static bool Snip (List<Vector3> points, int u, int v, int w, int n, int[] V) {
		int p;
		Vector3 A = points[V[u]];
		Vector3 B = points[V[v]];
		Vector3 C = points[V[w]];

		// Rejects reflex or degenerate corners, where the cross product at A is below epsilon.
		if (Mathf.Epsilon > (((B.x - A.x) * (C.y - A.y)) - ((B.y - A.y) * (C.x - A.x)))) {
			return false;
		}
		
		for (p = 0; p < n; p++) {
			if ((p == u) || (p == v) || (p == w)) continue;
			
			Vector3 P = points[V[p]];
			if (InsideTriangle(A, B, C, P)) {
				return false;
			}
		}
		return true;
	}

	private static bool InsideTriangle (Vector2 A, Vector2 B, Vector2 C, Vector2 P) {
		
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy;
		float cCROSSap, bCROSScp, aCROSSbp;
		
		ax = C.x - B.x; ay = C.y - B.y;
		bx = A.x - C.x; by = A.y - C.y;
		cx = B.x - A.x; cy = B.y - A.y;
		apx = P.x - A.x; apy = P.y - A.y;
		bpx = P.x - B.x; bpy = P.y - B.y;
		cpx = P.x - C.x; cpy = P.y - C.y;
		
		aCROSSbp = ax * bpy - ay * bpx;
		cCROSSap = cx * apy - cy * apx;
		bCROSScp = bx * cpy - by * cpx;
		
		// A point P inside the triangle or on an edge leaves all three cross products
		// non-negative.
		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f));
	}

}
