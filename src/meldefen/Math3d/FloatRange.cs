using System;
using UnityEngine;

namespace meldefen.Math3d
{
	/// <summary>
	/// A min..max range of floats, set in the inspector.
	/// </summary>
	[Serializable]
	public struct FloatRange
	{
		public float min;
		public float max;

		public FloatRange( float min, float max )
		{
			this.min = min;
			this.max = max;
		}

		/// <summary> The value at t (0 gives min, 1 gives max; t is clamped). </summary>
		public float Lerp( float t ) => Mathf.Lerp( min, max, t );

		/// <summary> Where value lies in the range, 0 at min and 1 at max, clamped. </summary>
		public float InverseLerp( float value ) => Mathf.InverseLerp( min, max, value );
	}
}
