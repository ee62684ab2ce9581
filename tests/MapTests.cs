/*
 * Exercises the map test components and map queries in scenes built through Play and Host. Each
 * test sets inspector fields, then enters play mode, steps frames or draws gizmos, and checks
 * captured console or gizmo text, transforms or query results. Map() supplies the heightmap most
 * expected heights come from, and Path() gives an area component its outline as a child path.
 */
using System.Linq;
using meldefen;
using meldefen.Mapping;
using meldefen.Mapping.GPPoints;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Math3d;
using meldefen.Regiments;
using meldefen.Regiments.Vision;
using UnityEngine;
using Xunit;
using V = UnityEngine.Vector3;

public class MapTests
{
	// 200 x 200 round the origin; rows along +z.
	static MapInfo Map()
	{
		// Play.On adds to the current scene without resetting it, so Map() joins whatever the
		// calling test already added.
		var m = Play.On<MapInfo>();
		m.playBounds = new Bounds( V.zero, new V( 200, 0, 200 ) );
		m.heightmapResolution = 3;
		// Three samples per axis, 100 units apart, row by row along z: the row at z = -100 reads
		// 0, 10, 20 from x = -100 to 100, the middle row 5, 15, 25, the last 10, 20, 30.
		m.heights = new float[] { 0, 10, 20, 5, 15, 25, 10, 20, 30 };
		return m;
	}

	static T Path<T>( Component holder, params float[] xz ) where T : MapPath
	{
		var p = Play.On<T>();
		if( holder != null ) p.transform.SetParent( holder.transform );
		for( var i = 0; i < xz.Length; i += 2 ) p.controlPoints.Add( new V( xz[i], 0, xz[i + 1] ) );
		return p;
	}

	static T Asset<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();
	static Transform At( float x, float y, float z ) => new GameObject( "P" ) { transform = { position = new V( x, y, z ) } }.transform;
	static string Draw() => Play.Capture( () => Host.DrawGizmos() );
	/// <summary>
	/// Calls each named method on c in the given order through Play.Call and returns everything
	/// they printed.
	/// </summary>
	static string Log( object c, params string[] m ) => Play.Capture( () => m.ToList().ForEach( n => Play.Call( c, n ) ) );

	[Fact]
	public void CellSizeVisualizer_GridOverPlayArea()
	{
		Play.Add<TEST_CellSizeVisualizer>();
		Play.On<MapInfo>().playBounds = new Bounds( V.zero, new V( 400, 0, 200 ) );
		var o = Draw();
		Assert.Equal( 15, Play.Lines( o ).Length );
		// The 400 by 200 bounds put their min corner at (-200, 0, -100); the expected line starts
		// there and spans the full 200 of depth along z.
		Assert.Contains( "(-200.00, 0.00, -100.00) (0.00, 0.00, 200.00)", o );
	}

	[Fact]
	public void QuickMapPropPlacer_OnMapOnly()
	{
		var on = Play.Add<TEST_QuickMapPropPlacer>();
		Map();
		var off = Play.On<TEST_QuickMapPropPlacer>();
		on.prefab = off.prefab = new GameObject( "Prop" );
		on.transform.position = new V( 50, 99, 0 );
		// x = 300 lies outside the bounds' ±100 extent, so only the other placer may produce a
		// prop, which Assert.Single checks.
		off.transform.position = new V( 300, 0, 0 );
		Host.EnterPlayMode();
		Host.Step();
		var prop = Assert.Single( Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith( "Prop(" ) );
		// The prop's y comes from the heightmap, not the placer's 99: x = 50 on the middle row
		// sits halfway between 15 and 25, giving 20.
		Assert.Equal( new V( 50, 20, 0 ), prop.position );
		Assert.Contains( "DrawSphere (50.00, 0.00, 0.00) r=5", Draw() );
	}

	[Fact]
	public void GroundCast_TrackerOnHeightmap()
	{
		var gc = Play.Add<TEST_GroundCast>();
		Map();
		gc.tracker = At( 0, 0, 0 );
		gc.transform.position = new V( -50, 70, -50 );
		Host.DrawGizmos();
		// (-50, -50) is the centre of the first cell, the mean of 0, 10, 5 and 15, which is 7.5.
		Assert.Equal( new V( -50, 7.5f, -50 ), gc.tracker.position );
		gc.transform.position = new V( 500, 70, 0 );
		Assert.Single( Play.Lines( Draw() ) ); // the red miss point
		Assert.Equal( new V( 500, 0, 0 ), gc.tracker.position );

		var perf = Play.Add<TEST_GroundcastPerf>();
		// Play.Add reset the scene, so a new map is needed; flat at 7, every point reads 7.
		Map().heights = Enumerable.Repeat( 7f, 9 ).ToArray();
		Host.EnterPlayMode();
		Host.Step( 0.02f, 2 );
		Assert.Equal( 7f, perf.height );
	}

	[Fact]
	public void Heights_LerpAndEdgeClamp()
	{
		Host.Reset();
		Map();
		Assert.Equal( 15f, MapHeightQueries.GetHeightAt( V.zero ) );
		// Halfway in both axes between 10, 20 on the row at z = -100 and 15, 25 on the row at z =
		// 0; the four average to 17.5.
		Assert.Equal( 17.5f, MapHeightQueries.GetHeightAt( new V( 50, 0, -50 ) ) );
		Assert.Equal( 30f, MapHeightQueries.GetHeightAt( new V( 100, 0, 100 ) ) );
		// x = 400 is clamped to the last column of the middle row, 25.
		Assert.Equal( 25f, MapHeightQueries.GetHeightAt( new V( 400, 0, 0 ) ) );
	}

	[Fact]
	public void PathGizmos()
	{
		Play.Add<TEST_WalkNTake>().path = Path<MapOpenPath>( null, 0, 0, 100, 0 );
		var o = Draw();
		Assert.Contains( "Label (90.00, 0.00, 0.00) \"0\"", o );
		Assert.Contains( "Label (10.00, 0.00, 0.00) \"1\"", o );

		var pp = Play.Add<TEST_ProjectPointOnPath>();
		pp.mapPath = Path<MapOpenPath>( null, 0, 0, 50, 0, 100, 50 );
		pp.mapPath.transform.position = new V( 0, 0, 10 );
		pp.refTr = At( 20, 0, 40 );
		// Moving the path to z = 10 puts its points at (0, 10), (50, 10), (100, 60); the reference
		// (20, 40) projects onto the first segment at (20, 10), 30 away, and that segment's index
		// is labelled at its midpoint (25, 10).
		o = Draw();
		Assert.Contains( "\"30.0\"", o );
		Assert.Contains( "(25.00, 0.00, 10.00) \"0\"", o ); // the picked segment's index

		// Smoothed, the square bulges to x = 112.5 mid-side.
		var sd = Play.Add<TEST_MShapeDist>();
		sd.mapShape = Play.On<UrbanArea>();
		Path<MapClosedPath>( sd.mapShape, 0, 0, 100, 0, 100, 100, 0, 100 );
		sd.refPoint = At( 150, 0, 50 );
		// The reference at x = 150 is then 150 - 112.5 = 37.5 from the smoothed edge.
		Assert.Contains( "\"37.5\"", Draw() );
	}

	[Fact]
	public void EdgeCounter_AllAreaKinds()
	{
		var ec = Play.Add<TEST_EdgeCounter>();
		var forest = Play.On<ForestArea>();
		forest.parameters = Asset<ForestAreaParameters>();
		Path<MapClosedPath>( forest, 0, 0, 10, 0, 10, 10, 0, 10 ); // 3
		var shrub = Play.On<ShrubArea>();
		shrub.parameters = Asset<ForestAreaParameters>();
		// With LOS blocks turned off, the shrub's path adds no edges.
		shrub.parameters.generateLOSBlocks = false;
		Path<MapClosedPath>( shrub, 0, 0, 10, 0, 10, 10 ); // 0
		var hedge = Play.On<HedgeArea>();
		hedge.parameters = Asset<HedgeAreaParameters>();
		Path<MapOpenPath>( hedge, 0, 0, 50, 0.5f, 100, 0 ); // simplified to 1
		Path<MapClosedPath>( Play.On<OrchardArea>(), 0, 0, 10, 0, 10, 10 ); // 2
		Path<MapOpenPath>( Play.On<UrbanArea>(), 0, 0, 10, 0, 20, 0, 20, 10 ); // 2
		var block = Play.On<MapBlock>();
		block.transform.SetParent( Play.On<MapBlockArea>().transform );
		block.blockParams = Asset<MapBlockParameters>();
		block.blockParams.blockPrefab = new GameObject( "Block" );
		for( var i = 0; i < 3; i++ )
			Play.On<PreplacedLOSArea>().transform.SetParent( block.blockParams.blockPrefab.transform ); // 12
		// The expected total is the sum of the counts noted above: 3 + 0 + 1 + 2 + 2 + 12.
		Assert.Contains( "Edge count: 20", Log( ec, "Calc" ) );
	}

	[Fact]
	public void JobsLOSCaster_HitsAtCrossings()
	{
		var lc = Play.Add<TEST_JobsLOSCaster>();
		Path<MapClosedPath>( Play.On<UrbanArea>(), 0, 0, 100, 0, 100, 100, 0, 100 );
		lc.fromGO = At( 50, 5, -50 ).gameObject;
		lc.toGO = At( 50, 5, 150 ).gameObject;
		var o = Log( lc, "CollectEdges", "LOSCast" );
		Assert.Contains( "Edge count: 3", o );
		Assert.Contains( "Hits 2", o );
		// The line at x = 50 crosses the square's edges at z = 0 and z = 100; lc.hits holds those
		// two points with a zero vector between them, three entries for the three collected edges.
		Assert.Equal( new[] { new V( 50, 0, 0 ), V.zero, new V( 50, 0, 100 ) }, lc.hits );
	}

	[Fact]
	public void LOSJob_SegmentIntersection()
	{
		V p = default;
		// The second segment lies at y = 9 yet the touching case reports y = 0, so only x and z
		// take part.
		bool Hit( float x1, float z1, float x2, float z2, bool overlap = true ) => new HasLOSJob()
			.SegmentSegmentIntersection( V.zero, new V( 10, 0, 0 ), new V( x1, 9, z1 ), new V( x2, 9, z2 ), out p, overlap );
		Assert.True( Hit( 10, -5, 10, 5 ) ); // touching the end
		Assert.Equal( new V( 10, 0, 0 ), p );
		Assert.False( Hit( 0, 1, 10, 1 ) ); // parallel
		Assert.True( Hit( 5, 0, 20, 0 ) ); // collinear overlap: no point
		Assert.Equal( V.zero, p );
		// With the overlap flag off, the same collinear pair no longer counts as a hit.
		Assert.False( Hit( 5, 0, 20, 0, false ) );
	}

	[Fact]
	public void CountZeroes_LogsZeroCount()
	{
		var cz = Play.Add<TEST_CountZeroes>();
		cz.input = new[] { 0, 3, 0, 0, 7, 1, 0, 0, 0, 2 };
		// Zeroes sit at indices 0, 2, 3, 6, 7 and 8, six in all.
		Assert.Contains( "The array countains 6 zeros", Log( cz, "Count" ) );
	}

	[Fact]
	public void NodeSearch_OwnSideLinks()
	{
		var ns = Play.Add<TEST_NodeSearch>();
		var npa = Play.On<NodePointArray>();
		var n = npa.nodes = Enumerable.Range( 0, 4 ).Select( i => Play.On<NodeMapPoint>() ).ToList();
		npa.links.Add( new NodeLink { vertexA = n[0], vertexB = n[1] } );
		npa.links.Add( new NodeLink { vertexA = n[2], vertexB = n[1] } );
		var mid = n[1].gameObject.AddComponent<InitialAllegianceComponent>();
		string Connected( int to )
		{
			// Play.Set writes the field by reflection and runs OnValidate, so each query sees the
			// current links and sides.
			Play.Set( ns, "npa", npa );
			ns.from = n[0];
			ns.to = n[to];
			return Draw();
		}
		// n0 reaches n2 through n1 by the two links; n3 has no link yet.
		Assert.Contains( "IsConnected: True", Connected( 2 ) );
		Assert.Contains( "IsConnected: False", Connected( 3 ) );
		npa.links.Add( new NodeLink { vertexA = n[2], vertexB = n[3] } );
		n[2].gameObject.AddComponent<InitialAllegianceComponent>().side = eSides.Red;
		// With n2 on Red, the new link to n3 still leaves n3 unreachable from n0.
		Assert.Contains( "IsConnected: False", Connected( 3 ) );
		mid.side = eSides.Red;
		// Setting the middle node to Red as well cuts n0 off from n2.
		Assert.Contains( "IsConnected: False", Connected( 2 ) );
	}

	[Fact]
	public void LOSCellConversion_RoundTripsBits()
	{
		var lc = Play.Add<TEST_LOSCellConversion>();
		lc.b7 = lc.b3 = lc.b0 = true;
		// Bits 7, 3 and 0 set give the byte printed most significant bit first.
		Assert.Contains( "Byte: 10001001", Log( lc, "ConvertByteArray", "ConvertCell" ) );
	}

	[Fact]
	public void Shapes_HolesAndHillCut()
	{
		var hill = Play.Add<HillArea>();
		Path<MapClosedPath>( hill, 0, 0, 100, 0, 100, 100, 0, 100 );
		Path<MapClosedPath>( hill, 40, 40, 60, 40, 60, 60, 40, 60 );
		var ada = AreaDataAggregator.active;
		ada.UpdateData();
		Assert.Single( Assert.Single( ada.hillCutShapes_Tight ).holes );
		// The quarter of the square on the hill less the hole's corner: an L of 6 corners.
		var sq = Construct.MakeRectangle( V.zero, 100, 100 );
		var cut = Assert.Single( ada.CutShape( new MShape( sq ).AsList(), ada.hillCutShapes_Tight ) );
		Assert.Equal( 6, cut.boundaryPath.Count );
		Assert.Empty( cut.holes );
	}
}
