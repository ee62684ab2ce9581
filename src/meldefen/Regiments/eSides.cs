namespace meldefen.Regiments
{
	/// <summary>
	/// The sides of a battle; Undecided is held by neither.
	/// </summary>
	public enum eSides
	{
		Undecided,
		Blue,
		Red
	}
}
