namespace meldefen
{
	/// <summary>The game's layers in the Unity project settings; cast to int for a layer index.</summary>
	public enum eLayerInUnity
	{
		DeploymentArea = 8
	}
}
