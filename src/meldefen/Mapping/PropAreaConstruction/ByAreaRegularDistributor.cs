using System.Collections.Generic;
using meldefen.Math3d;
using UnityEngine;

namespace meldefen.Mapping.PropAreaConstruction
{
    /// <summary>
    /// Fills shapes with points on a regular XZ grid of the given spacing (the first row half a step in from
    /// the bounds), each moved by up to `jitter` units at random; points fall inside the boundary and
    /// outside the holes, at the shape's height.
    /// </summary>
    public class ByAreaRegularDistributor : DistributorBase
    {
        public List<MShape> shapes;
        public float spacing;
        public float jitter;

        public ByAreaRegularDistributor(List<MShape> shapes, float spacing, float jitter, List<IDistributable> distributables)
            : base(distributables)
        {
            this.shapes = shapes;
            this.spacing = spacing;
            this.jitter = jitter;
        }

        protected override List<Vector3> GetPoints()
        {
            var ret = new List<Vector3>();
            if (spacing <= 0) return ret;
            foreach (var shape in shapes)
            {
                var pts = shape.boundaryPath.points;
                var min = pts[0];
                var max = pts[0];
                pts.ForEach(p => { min = Vector3.Min(min, p); max = Vector3.Max(max, p); });
                var y = ClipperLibHelpers.MeanHeight(pts);

                var nx = Mathf.CeilToInt((max.x - min.x) / spacing - 0.5f);
                var nz = Mathf.CeilToInt((max.z - min.z) / spacing - 0.5f);
                for (var ix = 0; ix < nx; ix++)
                {
                    for (var iz = 0; iz < nz; iz++)
                    {
                        var j = jitter > 0 ? Random.insideUnitCircle * jitter : Vector2.zero;
                        var p = new Vector3(min.x + (ix + 0.5f) * spacing + j.x, y, min.z + (iz + 0.5f) * spacing + j.y);
                        if (shape.ContainsXZ(p)) ret.Add(p);
                    }
                }
            }
            return ret;
        }
    }
}
