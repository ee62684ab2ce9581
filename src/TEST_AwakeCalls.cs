/*
 * Logs when Unity sends Awake and OnDisable, with altReporting choosing between two message texts;
 * the early return keeps each call to one log line.
 */
using UnityEngine;

public class TEST_AwakeCalls : MonoBehaviour
{
	public bool altReporting;

	protected void Awake()
	{
		if (altReporting)
		{
			Debug.Log("--DEBUG: Main Scene Awake");
			return;
		}
		Debug.Log("DEBUG: AWAKE RECEIVED \n");
	}

	protected void OnDisable()
	{
		if (altReporting)
		{
			Debug.Log("--DEBUG: Main Scene Disable");
			return;
		}
		Debug.Log("DEBUG: DISABLE RECEIVED \n");
	}
}
