namespace meldefen
{
	/// <summary>
	/// Where Visualizer draws.
	/// </summary>
	public enum eVisType
	{
		Gizmo
	}
}
