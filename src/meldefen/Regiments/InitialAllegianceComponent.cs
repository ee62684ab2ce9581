using UnityEngine;

namespace meldefen.Regiments
{
	/// <summary>
	/// The side that holds this object when the battle starts.
	/// </summary>
	public class InitialAllegianceComponent : MonoBehaviour
	{
		public eSides side = eSides.Undecided;
	}
}
