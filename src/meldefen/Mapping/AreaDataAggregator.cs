using System.Collections.Generic;
using System.Linq;
using meldefen.Math3d;
using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Gathers the map's areas from the open scene. UpdateData refreshes the lists.
	/// </summary>
	public class AreaDataAggregator : MonoBehaviour
	{
		private static AreaDataAggregator _active;

		public static AreaDataAggregator active => SystemLocator.Get(ref _active);

		public List<MapBlockArea> mapBlockAreas = new List<MapBlockArea>();
		public List<ForestArea> treeAreas = new List<ForestArea>();
		public List<ShrubArea> shrubAreas = new List<ShrubArea>();
		public List<HedgeArea> hedgeAreas = new List<HedgeArea>();
		public List<OrchardArea> orchardAreas = new List<OrchardArea>();
		public List<UrbanArea> urbanAreas = new List<UrbanArea>();

		/// <summary>
		/// The hills' outlines, merged, as drawn (no margin): what lies inside is on a hill.
		/// </summary>
		public List<MShape> hillCutShapes_Tight = new List<MShape>();

		public void UpdateData()
		{
			mapBlockAreas = FindObjectsOfType<MapBlockArea>().ToList();
			treeAreas = FindObjectsOfType<ForestArea>().ToList();
			shrubAreas = FindObjectsOfType<ShrubArea>().ToList();
			hedgeAreas = FindObjectsOfType<HedgeArea>().ToList();
			orchardAreas = FindObjectsOfType<OrchardArea>().ToList();
			urbanAreas = FindObjectsOfType<UrbanArea>().ToList();

			var hillSettings = new MapPathRequestSettings( 0f, false, true, false );
			var hills = FindObjectsOfType<HillArea>().SelectMany( h => h.GetMShapes( null, hillSettings ) ).ToList();
			hillCutShapes_Tight = hills.Count == 0 ? hills : ClipperLibHelpers.UnifyShapes( hills );
		}

		/// <summary>
		/// The parts of the shapes that lie inside the cutting shapes, one shape each.
		/// </summary>
		public List<MShape> CutShape( List<MShape> shapes, List<MShape> cutShapes )
		{
			if( shapes.Count == 0 || cutShapes.Count == 0 ) return new List<MShape>();
			return ClipperLibHelpers.Intersect( shapes, cutShapes );
		}
	}
}
