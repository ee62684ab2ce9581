/*
 * Checks single bits of an integer mask and logs the results.
 */
using UnityEngine;

public class TEST_Bitwise : MonoBehaviour
{
	void Test()
	{
		int val = 5;
		Debug.Log("0 - " + Compare(val, 0));
		Debug.Log("1 - " + Compare(val, 1));
		Debug.Log("2 - " + Compare(val, 2));
	}

	bool Compare(int mask, int offset)
	{
		// With mask 5 (binary 101), offsets 0 and 2 give true and offset 1 gives false.
		bool result = (mask & (1 << offset)) != 0;
		return result;
	}
}
