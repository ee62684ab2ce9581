using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// One point of a path walked by MPathWalker, with its distance along the path.
	/// </summary>
	public class MPointData
	{
		public int index;
		public Vector3 pos;
		public float dist;

		public MPointData( int index, Vector3 pos, float dist )
		{
			this.index = index;
			this.pos = pos;
			this.dist = dist;
		}
	}
}
