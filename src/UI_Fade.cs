using System.Collections;
using UnityEngine;

/// <summary>
/// The full-screen sprite over the stage: FadeOut darkens the screen, FadeIn clears and hides it.
/// </summary>
public class UI_Fade : MonoBehaviour
{
    public UI2DSprite sprite;

    public IEnumerator FadeOut(float time)
    {
        sprite.gameObject.SetActive(true);
        yield return StartCoroutine(Fade(0, 1, time));
    }

    public IEnumerator FadeIn(float time)
    {
        yield return StartCoroutine(Fade(1, 0, time));
        sprite.gameObject.SetActive(false);
    }

    IEnumerator Fade(float from, float to, float time)
    {
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            sprite.alpha = from + (to - from) * t / time;
            yield return null;
        }
        sprite.alpha = to;
    }
}
