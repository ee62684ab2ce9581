using System;

namespace meldefen.Mapping.GPPoints
{
	/// <summary>
	/// A two-way link between two nodes of a NodePointArray.
	/// </summary>
	[Serializable]
	public class NodeLink
	{
		public NodeMapPoint vertexA;
		public NodeMapPoint vertexB;
	}
}
