/*
 * Runs the result screen. It records a PlayerPrefs key, fades in from black, staggers the
 * character tweens and then the cont tween, and finally enables cont's collider. OnHome disables
 * the collider again, fades out, stops the "ed" sound over 2 seconds and loads the Title scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Result : MonoBehaviour
{
    public UI_Fade fade;
    public GameObject cont;
    public TweenAlpha boku;
    public TweenAlpha mama;
    public TweenAlpha bokukao1;
    public TweenAlpha bokukao2;

    private string line_url;

    private void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.black;
        fade.i_fade.start_color = Color.black;
        fade.i_fade.end_color = new Color(0, 0, 0, 0);
    }

    private IEnumerator Start()
    {
        // The key is written only when absent, and its value is not read here.
        if (!PlayerPrefs.HasKey("全Stクリア"))
        {
            PlayerPrefs.SetString("全Stクリア", "クリア");
        }

        line_url = "http://links.example/result";

        yield return StartCoroutine(fade.FadeIn(3.0f));

        AudioController.Play("ed");

        // After the fade-in completes, the waits add up to 1 + 2 + 2 + 1.2 = 6.2 seconds before
        // the collider is enabled.
        yield return new WaitForSeconds(1.0f);

        bokukao1.PlayForward();
        bokukao2.PlayForward();

        yield return new WaitForSeconds(2.0f);

        boku.PlayForward();
        mama.PlayForward();

        yield return new WaitForSeconds(2.0f);

        cont.GetComponent<TweenAlpha>().PlayForward();

        yield return new WaitForSeconds(1.2f);

        // The collider on cont is turned on 1.2 seconds after its fade-in starts, and OnHome
        // turns it off again.
        cont.GetComponent<Collider2D>().enabled = true;
    }

    public void OnHome()
    {
        cont.GetComponent<Collider2D>().enabled = false;

        StartCoroutine(IGoTitle());
    }

    public void OnLineFriends()
    {
        Application.OpenURL(line_url);
    }

    IEnumerator IGoTitle()
    {
        yield return StartCoroutine(fade.FadeOut(2.0f));

        // The following 2-second wait matches the 2.0 passed to Stop, so the sound's fade-out has
        // that long to finish before Title loads.
        AudioController.Stop("ed", 2.0f);

        yield return new WaitForSeconds(2.0f);

        SceneManager.LoadScene("Title");
        yield break;
    }
}
