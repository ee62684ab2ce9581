/*
 * Releasing G adds a camera shake event at this object's position with the set value and radius,
 * and a fixed .25 as the last argument.
 */
using UnityEngine;

using meldefen.Regiments;

public class TEST_CamShake : MonoBehaviour
{
	public float value = 50f;

	public float radius = 100f;

	public float freq = 20f;

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.G))
		{
			AddShake();
		}
	}

	void AddShake()
	{
		CameraShake.active.AddShakeEvent(transform.position, value, radius, .25f);
	}
}
