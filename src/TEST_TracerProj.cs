/*
 * Moves the object back and forth along a 350-unit straight line forward of where it was enabled.
 * It fades its trail in on enable and copies the fader's state into public fields on each scene
 * update.
 */
using meldefen.Fadeables;
using meldefen.Regiments;
using UnityEngine;

public class TEST_TracerProj : meldefen.SceneBehaviour
{
    public float speed = 2f;
    private Vector3 startPos;
    private Vector3 endpos;
    private float t;

    public TrailFader fader;
    public float fadeT;
    public float targetT;

    public Color startColor;
    public Color endColor;

    private void FadeIn()
    {
        fader.FadeIn(0.5f);
    }

    private void FadeOut()
    {
        fader.FadeOut(2);
    }

    private void OnEnable()
    {
        FadeIn();
        startPos = transform.position;
        endpos = startPos + Vector3.forward * 350f;
    }

    protected override void OnSceneSetUp()
    {
        base.OnSceneSetUp();
        // Turns the fader's object on when the scene is set up.
        fader.gameObject.SetActive(true);
    }

    protected override void SceneUpdate()
    {
        t += Time.deltaTime * speed;
        // PingPong keeps the factor in 0..1; with speed 2 one pass from start to end takes half a
        // second.
        transform.position = Vector3.Lerp(startPos, endpos, Mathf.PingPong(t, 1));

        fadeT = fader.fadeT;
        targetT = fader.targetT;

        startColor = fader.trailR.startColor;
        endColor = fader.trailR.endColor;
    }
}
