/*
 * Compares two ways of filling an array of count matrices each frame: struct assignment of one TRS
 * matrix, or, with altMode, rebuilding it from its four columns. Start creates the source matrix
 * and the array that Update uses.
 */
using UnityEngine;

public class TEST_MatrixCopy : MonoBehaviour
{
	public bool altMode;

	public int count = 100000;

	Matrix4x4[] matrices;

	Matrix4x4 trs;

	private void Start()
	{
		// Zero scale gives a matrix whose upper 3x3 is all zeros, with translation (1, 1, 1).
		trs =  Matrix4x4.TRS(Vector3.one, Quaternion.identity, Vector3.zero);
		matrices = new Matrix4x4[count];
	}

	private void Update()
	{
		if (altMode)
		{
			for (int i = 0; i < matrices.Length; i++)
			{
				// mRC names row R and column C, and this constructor takes columns, so each
				// Vector4 is one column and the result equals trs.
				matrices[i] = new Matrix4x4(
					new Vector4(trs.m00, trs.m10, trs.m20, trs.m30),
					new Vector4(trs.m01, trs.m11, trs.m21, trs.m31),
					new Vector4(trs.m02, trs.m12, trs.m22, trs.m32),
					new Vector4(trs.m03, trs.m13, trs.m23, trs.m33)
				);
			}
		}
		else
		{
			for (int i = 0; i < matrices.Length; i++)
			{
				matrices[i] = trs;
			}
		}
	}
}
