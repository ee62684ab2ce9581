/*
 * Each frame stores Mathf.InverseLerp(0, 1, val), which clamps, so negative values give 0 and
 * values above 1 give 1.
 */
using UnityEngine;

public class TEST_InverseLerp : MonoBehaviour
{
	[Range(-2f, 2f)]
	public float val;

	public float result;

	void Update()
    {
        result = Mathf.InverseLerp(0f, 1f, val);
    }
}
