/*
 * Immediately destroys the referenced GameObject, with asset destruction permitted, when Destroy
 * runs.
 */
using UnityEngine;

namespace meldefen
{
	public class TEST_DestroyAsset:MonoBehaviour
	{
		public GameObject goRef;

		void Destroy()
		{
			DestroyImmediate( goRef, true );
		}
	}
}
