/*
 * Toggle flips the project-wide GraphicsSettings.lightsUseLinearIntensity flag and logs its new
 * value.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class TEST_LinearLight : MonoBehaviour
{
	void Toggle()
	{
		GraphicsSettings.lightsUseLinearIntensity = !GraphicsSettings.lightsUseLinearIntensity;

		Debug.Log("Linear Intensity: " + GraphicsSettings.lightsUseLinearIntensity);
	}
}
