/*
 * Counts edges across the active map's area data and logs the total. Each map block adds four
 * edges for every line-of-sight area component under its prefab. Forest, shrub and hedge areas add
 * edges only when their parameters enable line-of-sight blocks, while orchard and urban areas
 * always add them. For path areas, each map path is simplified with the configured tolerance and
 * adds one edge per segment of the result.
 */
using System.Collections.Generic;
using UnityEngine;
using meldefen.Mapping;
using meldefen.Mapping.Markup;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Mapping
{
    public class TEST_EdgeCounter : MonoBehaviour
    {
        /// <summary>
        /// Tolerance passed to the polyline simplifier for every path counted below.
        /// </summary>
        public float simplification = 1;
        public void Calc()
        {
            int edgeCount = 0;

            AreaDataAggregator ada = AreaDataAggregator.active;
            // The aggregator is refreshed before its area lists are read.
            ada.UpdateData();

            foreach (MapBlockArea area in ada.mapBlockAreas)
            {
                foreach (MapBlock block in area.GetBlocks())
                {
                    PreplacedLOSArea[] los = block.blockParams.blockPrefab.GetComponentsInChildren<PreplacedLOSArea>();
                    // Each line-of-sight area in a block's prefab counts as four edges, so three
                    // such components add 12.
                    edgeCount += los.Length * 4;
                }
            }

            foreach (ForestArea area in ada.treeAreas)
            {
                if (area.parameters.generateLOSBlocks)
                {
                    List<MapPath> paths = ((MapPathHolder)area).GetMapPaths<MapPath>();

                    foreach (var path in paths)
                    {
                        MPath actualPath = path.GetActualPath();

                        // The simplified points go into a local path that is used only for
                        // counting.
                        List<Vector3> newPts = PolylineSimplify.SimplifyPoints(actualPath.points,
                            simplification, hard: true);
                        actualPath = new MPath(newPts);

                        // An open polyline of n points has n - 1 segments, so five remaining
                        // points add 4 edges.
                        edgeCount += actualPath.Count - 1;
                    }
                }
            }

            foreach (ShrubArea area in ada.shrubAreas)
            {
                // Shrub parameters are cast to the forest parameter type to read the same flag;
                // the cast throws if they are of another type.
                if (((ForestAreaParameters)area.parameters).generateLOSBlocks)
                {
                    List<MapPath> paths = ((MapPathHolder)area).GetMapPaths<MapPath>();

                    foreach (var path in paths)
                    {
                        MPath actualPath = path.GetActualPath();

                        List<Vector3> newPts = PolylineSimplify.SimplifyPoints(actualPath.points,
                            simplification, hard: true);
                        actualPath = new MPath(newPts);

                        edgeCount += actualPath.Count - 1;
                    }
                }
            }

            foreach (HedgeArea area in ada.hedgeAreas)
            {
                if (area.parameters.generateLOSBlocks)
                {
                    List<MapPath> paths = ((MapPathHolder)area).GetMapPaths<MapPath>();

                    foreach (var path in paths)
                    {
                        MPath actualPath = path.GetActualPath();

                        List<Vector3> newPts = PolylineSimplify.SimplifyPoints(actualPath.points,
                            simplification, hard: true);
                        actualPath = new MPath(newPts);

                        edgeCount += actualPath.Count - 1;
                    }
                }
            }

            // Orchard paths are counted without any line-of-sight flag check.
            foreach (OrchardArea area in ada.orchardAreas)
            {
                List<MapPath> paths = ((MapPathHolder)area).GetMapPaths<MapPath>();

                foreach (var path in paths)
                {
                    MPath actualPath = path.GetActualPath();

                    List<Vector3> newPts = PolylineSimplify.SimplifyPoints(actualPath.points,
                        simplification, hard: true);
                    actualPath = new MPath(newPts);

                    edgeCount += actualPath.Count - 1;
                }
            }

            // Urban areas, like orchards, are counted unconditionally.
            foreach (UrbanArea area in ada.urbanAreas)
            {
                List<MapPath> paths = ((MapPathHolder)area).GetMapPaths<MapPath>();

                foreach (var path in paths)
                {
                    MPath actualPath = path.GetActualPath();

                    List<Vector3> newPts = PolylineSimplify.SimplifyPoints(actualPath.points,
                        simplification, hard: true);
                    actualPath = new MPath(newPts);

                    edgeCount += actualPath.Count - 1;
                }
            }

            // The total is only logged; nothing is stored.
            Debug.Log($"Edge count: {edgeCount}");
        }
    }
}
