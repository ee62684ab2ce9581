/*
 * Scatters trees over a 200 × 200 rectangle centred on this object and turns the result into chunk
 * objects parented under it. Full LOD trees and impostor-only trees can be built separately to
 * compare draw cost. Both paths share the same pipeline: rectangle to shape, regular distribution
 * by area with V90_UPWARD rotation, then a chunker.
 */
using System.Collections.Generic;

using UnityEngine;

using meldefen.Math3d;
using meldefen.Mapping;
using meldefen.Mapping.TerrainRendering;

using meldefen.Meshing;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Regiments
{
    public class TEST_IndirectOverdraw : MonoBehaviour {
        public LODPropParameters treeParameter;
        public AmpTreeParameters ampTreeParameters;

        public void ConstructTrees() {
            // The closed MPath built from the rectangle is wrapped in a one-element shape list,
            // which is the input the distributor takes.
            List<MShape> shapes = new MShape( new MPath( Construct.MakeRectangle( transform.position, 200, 200, 0 ), true ) ).AsList();

            List<IDistributable> parameters = treeParameter.AsList<IDistributable>();
            List<DistributorResult> res = new ByAreaRegularDistributor( shapes, 3, 0, parameters ) { rotationMode = DistributorBase.eRotationMode.V90_UPWARD } .Distribute();
            // LODChunker is built from the same parameter list used for distribution.
            LODChunker lc = new LODChunker( parameters );
            lc.GenerateChunks( this.name, res ).transform.SetParent( transform );
        }

        public void ConstructTreeImpostorsOnly() {
            List<MShape> shapes = new MShape( new MPath( Construct.MakeRectangle( transform.position, 200, 200, 0 ), true ) ).AsList();

            List<IDistributable> parameters = ampTreeParameters.AsList<IDistributable>();
            List<DistributorResult> res = new ByAreaRegularDistributor( shapes, 3, 0, parameters ) { rotationMode = DistributorBase.eRotationMode.V90_UPWARD } .Distribute();
            // The impostor path uses IndirectChunker, which takes no parameters, in place of the
            // LOD chunker.
            IndirectChunker lc = new IndirectChunker();
            lc.GenerateChunks( name, res ).transform.SetParent( transform );
        }

    }
}
