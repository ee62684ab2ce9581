/*
 * Draws editor gizmo points in rings around this object on the XZ plane, one ring per step of
 * radius. Each ring's point count is its circumference times pointsPerUnitOfCircumference, scaled
 * by a value from fallOff picked by where r raised to fallOffPower falls in fallOffRange.
 */
using UnityEngine;

using System.Collections.Generic;

using meldefen;
using meldefen.Math3d;

public class TEST_DrapeGrassPositions : MonoBehaviour
{
	public float step = 1f;

	public float radius = 250f;

	[Range(0.1f, 10f)]
	public float pointsPerUnitOfCircumference = 1f;

	public FloatRange fallOffRange = new FloatRange(50f, 250f);

	public FloatRange fallOff = new FloatRange(.1f, 1f);

	public float fallOffPower = 1.5f;

	void OnDrawGizmos()
	{
		var positions = GeneratePositions(step, radius);
		Visualizer
			.basics().Points(positions, Color.green, .8f); 
	}

	List<Vector3> GeneratePositions(float step, float maxradius)
	{
		// With radius 250 and step 1, count is 250 and i runs 1 to 249, so there is no ring at r =
		// 0 or at the full radius.
		var count = Mathf.RoundToInt(maxradius / step);
		var output = new List<Vector3>();

		for (int i = 1; i < count; i++)
		{
			var r = step * i;
			
			// For example, r = 25 gives a circumference of about 157.1 before any scaling.
			var circ = (2f * r * Mathf.PI);

			var factor = Mathf.Pow(r, fallOffPower);
			var lerpVal = fallOffRange.InverseLerp(factor);
			var fallOffMul = fallOff.Lerp(lerpVal);

			// Flooring drops fractional points, so a ring whose scaled count is under 1 asks for
			// zero points.
			var pointForCirc = Mathf.FloorToInt(circ * pointsPerUnitOfCircumference * fallOffMul);
			var posForRadius = Construct.MakeCircleXZ(transform.position, r, pointForCirc);

			output.AddRange(posForRadius);
		}

		return output;
	}
}
