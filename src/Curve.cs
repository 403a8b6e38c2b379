/*
 * Evaluates a Catmull-Rom spline segment at t, returning p2 when t is 0 and p3 when t is 1.
 */
using UnityEngine;

public static class Curve
{
	public static Vector3 CatmullRom(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, float t)
	{
		Vector3 a = 0.5f*(2f*p2);
		Vector3 b = 0.5f*(-p1 + p3);
		Vector3 d = 0.5f*(2f*p1 - 5f*p2 + 4f*p3 - p4);
		Vector3 e = 0.5f*(-p1 + 3f*p2 - 3f*p3 + p4);
		Vector3 result = a + b*t + d*t*t + e*t*t*t;
		return result;
	}
}
