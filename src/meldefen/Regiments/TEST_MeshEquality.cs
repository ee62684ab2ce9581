/*
 * Reports whether the shared meshes on two objects' MeshFilters are equal, using
 * MeshUtilities.MeshesEqual. It returns "--" if either object is missing.
 */
using UnityEngine;
using meldefen.Meshing;

namespace meldefen.Regiments
{
    public class TEST_MeshEquality : MonoBehaviour {
        public GameObject goA;
        public GameObject goB;

        string IsEqual() {
            if ( goA == null || goB ==null ) return "--";
            Mesh meshA = goA.GetComponent<MeshFilter>().sharedMesh;
            Mesh meshB = goB.GetComponent<MeshFilter>().sharedMesh;
            return "Equals: " + MeshUtilities.MeshesEqual( meshA, meshB );
        }
    }
}
