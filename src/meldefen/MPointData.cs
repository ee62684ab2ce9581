using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// One point of a path walked by MPathWalker, with its distance along the path.
	/// </summary>
	public class MPointData
	{
		public Vector3 pos;
		public float dist;

		public MPointData( Vector3 pos, float dist )
		{
			this.pos = pos;
			this.dist = dist;
		}
	}
}
