/*
 * A scene behaviour whose scene update does nothing.
 */
using UnityEngine;

public class TEST_SceneUpdater : meldefen.SceneBehaviour
{
    protected override void SceneUpdate()
    {
    }
}
