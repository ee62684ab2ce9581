using System.Linq;
using meldefen;
using meldefen.Mapping;
using meldefen.Mapping.GPPoints;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Regiments;
using meldefen.Regiments.Vision;
using UnityEngine;
using Xunit;

public class MapTests
{
	// A 200 x 200 map round the origin; heights 0 at x = -100 up to 20 at x = 100, 5 more along +z.
	static MapInfo Map()
	{
		var m = Play.On<MapInfo>();
		m.playBounds = new Bounds( Vector3.zero, new Vector3( 200, 0, 200 ) );
		m.heightmapResolution = 3;
		m.heights = new float[] { 0, 10, 20, 5, 15, 25, 10, 20, 30 };
		return m;
	}

	static T Path<T>( Component holder, params float[] xz ) where T : MapPath
	{
		var p = Play.On<T>();
		if( holder != null ) p.transform.SetParent( holder.transform );
		for( var i = 0; i < xz.Length; i += 2 ) p.controlPoints.Add( new Vector3( xz[i], 0, xz[i + 1] ) );
		return p;
	}

	static int Count( string output, string what ) => Play.Lines( output ).Count( l => l.Contains( what ) );

	[Fact]
	public void CellSizeVisualizer_DrawsGridOverPlayArea()
	{
		Play.Add<TEST_CellSizeVisualizer>();
		Play.On<MapInfo>().playBounds = new Bounds( Vector3.zero, new Vector3( 400, 0, 200 ) );
		var o = Play.Capture( () => Host.DrawGizmos() );
		Assert.Equal( 15, Count( o, "DrawRay" ) );
		Assert.Contains( "DrawRay (-200.00, 0.00, -100.00) (0.00, 0.00, 200.00)", o );
	}

	[Fact]
	public void QuickMapPropPlacer_SpawnsOnMapOnly()
	{
		var on = Play.Add<TEST_QuickMapPropPlacer>();
		Map();
		var off = Play.On<TEST_QuickMapPropPlacer>();
		on.prefab = off.prefab = new GameObject( "Prop" );
		on.transform.position = new Vector3( 50, 99, 0 );
		off.transform.position = new Vector3( 300, 0, 0 );
		Host.EnterPlayMode();
		Host.Step();
		var props = Object.FindObjectsOfType<Transform>().Where( t => t.name.StartsWith( "Prop(" ) ).ToList();
		Assert.Single( props );
		Assert.Equal( new Vector3( 50, 20, 0 ), props[0].position );
		Assert.Contains( "DrawSphere (50.00, 0.00, 0.00) r=5", Play.Capture( () => Host.DrawGizmos() ) );
	}

	[Fact]
	public void GroundCast_TrackerFollowsHeightmap()
	{
		var gc = Play.Add<TEST_GroundCast>();
		Map();
		gc.tracker = new GameObject( "T" ).transform;
		gc.transform.position = new Vector3( -50, 70, -50 );
		Host.DrawGizmos();
		Assert.Equal( new Vector3( -50, 7.5f, -50 ), gc.tracker.position );
		gc.transform.position = new Vector3( 500, 70, 0 );
		var o = Play.Capture( () => Host.DrawGizmos() );
		Assert.Equal( new Vector3( 500, 0, 0 ), gc.tracker.position );
		Assert.Equal( 1, Count( o, "DrawSphere" ) );

		var perf = Play.Add<TEST_GroundcastPerf>();
		Map().heights = Enumerable.Repeat( 7f, 9 ).ToArray();
		Host.EnterPlayMode();
		Host.Step( 0.02f, 2 );
		Assert.Equal( 7f, perf.height );
	}

	[Fact]
	public void Heights_InterpolateAndClampAtTheEdge()
	{
		Host.Reset();
		Map();
		Assert.Equal( 15f, MapHeightQueries.GetHeightAt( Vector3.zero ) );
		Assert.Equal( 12.5f, MapHeightQueries.GetHeightAt( new Vector3( 50, 0, -50 ) ) );
		Assert.Equal( 30f, MapHeightQueries.GetHeightAt( new Vector3( 100, 0, 100 ) ) );
		Assert.Equal( 20f, MapHeightQueries.GetHeightAt( new Vector3( 400, 0, 0 ) ) );
		Assert.False( MapInfo.IsPointOnMap( new Vector3( 100.1f, 0, 0 ) ) );
	}
}
