using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Вычисляет позицию точки вдоль кривой Безье n-го порядка
/// </summary>
[System.Serializable]
public class BezierCurve
{
	[SerializeField]
	private List<Transform> m_points;

	public BezierCurve ()
	{
		m_points = new List<Transform> ();
	}

	public List<Transform> Points {
		get {
			return m_points;
		}
	}

	/// <summary>
	/// Решить кривую и вернуть расположение вдоль кривой по набору контрольных точек и пропорции 
	/// 0 <= t <= 1. 
	/// </summary>
	public Vector3 GetPosition(float t)
	{
		var position = Vector3.zero;
		for (var i = 0; i < m_points.Count; i++) {
			position += m_points [i].position * GetBezierBasis(i, t);
		}
		return position;
	}

	/// <summary>
	/// Основа Безье представлена полиномом Бернштейна.
	/// </summary>
	private float GetBezierBasis(int i, float t)
	{
		// Degree is one less than the point count: four points give a cubic.
		var n = m_points.Count - 1;
		// Example with n=3, i=1, t=0.5: 3 * 0.5 * 0.25 = 0.375. The factorial ratio is exact
		// integer division before conversion to float.
		return Factorial (n) / (Factorial (i) * Factorial (n - i)) * Mathf.Pow (t, i) * Mathf.Pow(1f - t, n - i);
	}

	private int Factorial(int number)
	{
		// Returns 1 for zero and negatives; int overflows past 12!, so about 13 or more points
		// give wrong weights.
		return number >= 1 ? Factorial(number - 1) * number : 1;
	}
}
