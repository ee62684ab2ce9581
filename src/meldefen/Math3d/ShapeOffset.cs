using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;

namespace meldefen.Math3d
{
	/// <summary>
	/// Offsets whole shapes (boundary and holes together) by one delta through Clipper2: a negative delta
	/// shrinks the boundary and grows the holes, a positive one does the opposite. Add shapes, Execute, then
	/// read every resulting ring (outlines and holes alike) from results_ClosedPaths.
	/// </summary>
	public class ShapeOffset
	{
		public readonly float delta;
		public List<MPath> results_ClosedPaths = new List<MPath>();

		private readonly List<MShape> shapes = new List<MShape>();

		public ShapeOffset( float delta )
		{
			this.delta = delta;
		}

		public void AddShape( MShape shape )
		{
			shapes.Add( shape );
		}

		public void Execute()
		{
			results_ClosedPaths.Clear();
			if( shapes.Count == 0 ) return;

			var y = ClipperLibHelpers.MeanHeight( shapes );
			var res = Clipper.InflatePaths( ClipperLibHelpers.ToPaths( shapes ), delta, JoinType.Miter, EndType.Polygon, 2,
			                                ClipperLibHelpers.PRECISION );
			results_ClosedPaths.AddRange( res.Where( p => p.Count > 2 ).Select( p => ClipperLibHelpers.ToMPath( p, y ) ) );
		}
	}
}
