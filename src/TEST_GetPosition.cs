/*
 * UpdateValues divides the target's local and world positions by its local scale using DivBy and
 * stores both results.
 */
using UnityEngine;

public class TEST_GetPosition : MonoBehaviour
{
	public Transform target;

	public Vector3 localPos;

	public Vector3 worldPos;

	void UpdateValues()
	{
		localPos = (target.transform.localPosition.DivBy(target.transform.localScale));

		worldPos = (target.transform.position.DivBy(target.transform.localScale));
	}
}
