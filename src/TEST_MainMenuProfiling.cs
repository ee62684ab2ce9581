/*
 * Holds a scene name, defaulting to ServScene_MainMenu, and a Scene field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TEST_MainMenuProfiling : MonoBehaviour
{
	public string sceneName = "ServScene_MainMenu";

	public Scene loadedScene;
}
