using System.Collections.Generic;

namespace meldefen
{
	/// <summary>
	/// An undirected link between two graph nodes.
	/// </summary>
	public class GraphEdge<T>
	{
		public T a;
		public T b;

		public GraphEdge( T a, T b )
		{
			this.a = a;
			this.b = b;
		}

		public bool Has( T node )
		{
			var eq = EqualityComparer<T>.Default;
			return eq.Equals( a, node ) || eq.Equals( b, node );
		}

		/// <summary> The node at the other end from node (b when node is a, a otherwise). </summary>
		public T Other( T node )
		{
			return EqualityComparer<T>.Default.Equals( a, node ) ? b : a;
		}
	}
}
