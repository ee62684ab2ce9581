using System.Collections.Generic;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// A square grid on the XZ plane, size wide and centred on center, with one node in the middle
	/// of each stepX by stepZ cell (so size 100 and step 10 give 10 x 10 nodes).
	/// </summary>
	public class RegularGrid
	{
		public Vector3 center;
		public float size;
		public float stepX;
		public float stepZ;

		public RegularGrid( Vector3 center, float size, float stepX, float stepZ )
		{
			this.center = center;
			this.size = size;
			this.stepX = stepX;
			this.stepZ = stepZ;
		}

		/// <summary> Every node, row by row along X, rows following each other along Z. </summary>
		public List<Vector3> GetNodesFlat()
		{
			int nx = Count( stepX ), nz = Count( stepZ );
			var output = new List<Vector3>( nx * nz );
			// the nodes are centred as a block, so the grid is symmetric about center
			var x0 = center.x - ( nx - 1 ) * stepX * 0.5f;
			var z0 = center.z - ( nz - 1 ) * stepZ * 0.5f;
			for( var iz = 0; iz < nz; iz++ )
			for( var ix = 0; ix < nx; ix++ )
				output.Add( new Vector3( x0 + ix * stepX, center.y, z0 + iz * stepZ ) );
			return output;
		}

		int Count( float step ) => step > 0f ? Mathf.FloorToInt( size / step + 0.0001f ) : 0;
	}
}
