/*
 * Builds a circular deployment-area mesh around this object's position. A 120-segment XZ circle of
 * the given radius is unified through ClipperLibHelpers and fed to MeshAreaConstructor, which
 * applies the blend settings and aligns vertices fully to the heightmap. The resulting meshes
 * become GameObjects on the DeploymentArea layer, with mesh colliders, through
 * MeshObjectGenerator. Nothing in this class calls Generate.
 */
using meldefen;
using meldefen.Mapping;
using meldefen.Math3d;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.GUI.WorldGUI
{
    public
    class TEST_DeploymentZoneVisu : SceneBehaviour
    {
        public float radius = 500f;
        public Material areaMat;
        public float blendOffset = 10;
        public int interations = 1;

        private List<GameObject> results;

        protected void
        Generate() {
            // Children are cleared first, so each call replaces the previous area instead of
            // stacking a new one on top.
            transform.ClearChildrenImmediate();

            List<MShape> shapes = ClipperLibHelpers.UnifyShapes(new MShape(Construct.MakeCircleXZ(transform.position, radius, numSegments: 120)).AsList());

            MeshAreaConstructor maCtr = new MeshAreaConstructor();
            maCtr.SetBlendIterations(blendOffset, interations);
            maCtr.alignVerticesToHeightmap = eAlignMode.Full;
            maCtr.AddShapes(shapes);
            var meshes = maCtr.Generate();
            var mog = new MeshObjectGenerator(name: "DeploymentAreaMesh",
                                              layerIndex: (int) eLayerInUnity.DeploymentArea,
                                              meshes: meshes,
                                              material: areaMat);
            results = mog.Generate(MeshObjectGenerator.mogType.PerMesh, addMeshColliders: true);
            results.ForEach(r => {
                // Parenting the results here is what lets the next Generate call remove them
                // through ClearChildrenImmediate.
                r.transform.SetParent(this.transform);
            });
        }
    }
}
