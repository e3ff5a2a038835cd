/*
 * Samples a Bezier curve of any degree using de Casteljau's method.
 */
using System.Collections.Generic;
using UnityEngine;

// 貝茲曲線: 地圖任務路徑上的點
public class bezier_line
{
	// points: 起點, 控制點..., 終點; 回傳起終點之間平均分布的 pointCount 個曲線點
	public static List<Vector3> bezierPt(List<Vector2> points, int pointCount)
	{
		List<Vector3> lst = new List<Vector3>();
		float[] x = new float[points.Count];
		float[] y = new float[points.Count];
		for (int i = 1; i <= pointCount; ++i)
		{
			// The endpoints are excluded: pointCount 3 gives t = 0.25, 0.5 and 0.75.
			float t = (float)i / (pointCount + 1);
			// The control points are copied again for each t, because the reduction below
			// overwrites x and y in place.
			for (int k = 0; k < points.Count; ++k)
			{
				x[k] = points[k].x;
				y[k] = points[k].y;
			}
			// de Casteljau
			for (int n = points.Count - 1; n > 0; --n)
			{
				for (int k = 0; k < n; ++k)
				{
					x[k] = x[k] + (x[k + 1] - x[k]) * t;
					y[k] = y[k] + (y[k + 1] - y[k]) * t;
				}
			}
			lst.Add(new Vector3(x[0], y[0], 0));
		}
		return lst;
	}
}
