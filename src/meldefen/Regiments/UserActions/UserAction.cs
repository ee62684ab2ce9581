using meldefen.Regiments.InputScheme;

namespace meldefen.Regiments.UserActions
{
	/// <summary>
	/// What the player does through input.
	/// </summary>
	public static class UserAction
	{
		/// <summary>
		/// Gives input back to the player after something took it away (e.g. an overlay
		/// pausing the game): the UI input module works again.
		/// </summary>
		public static void RestoreInput()
		{
			var module = AccessibleInputModule.active;
			module.gameObject.SetActive(true);
			module.enabled = true;
		}
	}
}
