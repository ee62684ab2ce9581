using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Turns meshes into scene objects with a MeshFilter and a MeshRenderer (and optionally a MeshCollider),
	/// on the given layer and with the given material, at the origin (the meshes hold world positions).
	/// </summary>
	public class MeshObjectGenerator
	{
		public enum mogType
		{
			/// <summary>One object for each mesh.</summary>
			PerMesh
		}

		public string name;
		public int layerIndex;
		public List<Mesh> meshes;
		public Material material;

		public MeshObjectGenerator( string name, int layerIndex, List<Mesh> meshes, Material material )
		{
			this.name = name;
			this.layerIndex = layerIndex;
			this.meshes = meshes;
			this.material = material;
		}

		public List<GameObject> Generate( mogType type = mogType.PerMesh, bool addMeshColliders = false )
		{
			var ret = new List<GameObject>();
			for( var i = 0; i < meshes.Count; i++ )
			{
				var go = new GameObject( meshes.Count > 1 ? $"{name}_{i}" : name );
				go.layer = layerIndex;
				meshes[i].name = go.name;
				go.AddComponent<MeshFilter>().sharedMesh = meshes[i];
				go.AddComponent<MeshRenderer>().sharedMaterial = material;
				if( addMeshColliders ) go.AddComponent<MeshCollider>().sharedMesh = meshes[i];
				ret.Add( go );
			}
			return ret;
		}
	}
}
