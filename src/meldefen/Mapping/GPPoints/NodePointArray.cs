using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Mapping.GPPoints
{
	/// <summary>
	/// A graph of gameplay points: its nodes and the links between them.
	/// </summary>
	public class NodePointArray : MonoBehaviour
	{
		public List<NodeMapPoint> nodes = new List<NodeMapPoint>();
		public List<NodeLink> links = new List<NodeLink>();
	}
}
