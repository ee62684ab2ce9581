/*
 * FillData allocates size squared ushorts and logs the count; 4096 gives 16,777,216.
 */
using UnityEngine;

public class TEST_DataSize : MonoBehaviour
{
	public int size = 4096;

	[HideInInspector]
	public ushort[] data;

	void FillData()
	{
		int length = size * size;
		data = new ushort[length];
		Debug.Log(data.Length);
	}
}
