/*
 * Draws the curve as a polyline in the Scene view every frame, in edit mode too, and skips the
 * frame while the curve or any of its control points is unassigned.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class BezierCurveDrawInEditor : MonoBehaviour 
{
	[SerializeField]
	private int m_drawingSteps = 100;
	[SerializeField]
	private BezierCurve m_positionsCurve;

	void Update ()
	{
		if (m_positionsCurve == null || m_positionsCurve.Points.Any(p => p == null))
			return;
		var oldPoint = m_positionsCurve.GetPosition (0f);
		// The loop uses <= so the last sample is t = 1. With 100 steps, t runs 0, 0.01, … 1, and
		// step 0 draws a zero-length segment.
		for (int step = 0; step <= m_drawingSteps; step++)
		{
			var newPoint = m_positionsCurve.GetPosition ((float)step / m_drawingSteps);
			Debug.DrawLine (oldPoint, newPoint);
			oldPoint = newPoint;
		}
	}
}
