/*
 * Moves a popup text each frame along a direction at a set speed while fading its alpha to zero,
 * then destroys it. Initialize must be called to set the motion and start the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CombactText : MonoBehaviour
{
    float speed;
    Vector3 direction;
    float fadeTime;

    // Update is called once per frame
    void Update()
    {
        float actualSpeed = speed * Time.deltaTime;
        transform.Translate(direction * actualSpeed);
    }

    public void Initialize(float speed, Vector3 direction, float fadeTime)
    {
        this.speed = speed;
        this.direction = direction;
        this.fadeTime = fadeTime;
        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        float startAlpha = GetComponent<Text>().color.a;
        // With a fadeTime of 2, rate is 0.5, so progress reaches 1 after about two seconds of
        // frames while the alpha lerps from its starting value to 0.
        float rate = 1f / fadeTime;
        float progress = 0f;

        while (progress < 1)
        {
            Color tmpColor = GetComponent<Text>().color;

            GetComponent<Text>().color = new Color(tmpColor.r, tmpColor.g, tmpColor.b, Mathf.Lerp(startAlpha, 0, progress));

            progress += rate * Time.deltaTime;

            yield return null;
        }

        // The object is removed only after the fade completes, so each popup cleans itself up.
        Destroy(gameObject);
    }
}
