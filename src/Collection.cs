/*
 * Drives a collection screen with five slots. Start unlocks each slot whose PlayerPrefs key
 * exists, fades in from white, and then releases block. Tapping a slot plays its rememories
 * entry's TweenAlpha forward from the start, and the close handlers play the same tween in
 * reverse. Both kinds of handler set block active, and within this class only
 * MemoriesTweenFinished and the end of Start clear it. OnHome and OnSelect set block, fade out
 * over one second, and then load the Title or Select scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Collection : MonoBehaviour
{
    /// <summary>
    /// The four lists are indexed together by slot number 0 to 4. Each list needs at least five
    /// entries, or indexing throws.
    /// </summary>
    public List<UI2DSprite> collections;
    public List<GameObject> rememories;
    public List<Collider2D> collectioncols;
    public List<GameObject> Collectiongets;
    public GameObject block;
    public UI_Fade fade;

    /// <summary>
    /// Runs before Start, so the overlay is initialised as opaque white, with transparent white as
    /// its end color, before Start's FadeIn uses it.
    /// </summary>
    private void Awake()
    {
        fade.Init();
        fade.i_fade.color = Color.white;
        fade.i_fade.start_color = Color.white;
        fade.i_fade.end_color = new Color(1, 1, 1, 0);
    }

    IEnumerator Start()
    {
        // A slot counts as unlocked when its numbered key exists, and the key's value is never
        // read. An unlocked slot gets a full-color sprite, its collider enabled and its
        // Collectiongets entry shown. A locked slot is grayed out with its collider off, and its
        // Collectiongets entry is left as the scene set it.
        if (PlayerPrefs.HasKey("1\u7B49"))
        {
            collections[0].color = Color.white;
            collectioncols[0].enabled = true;
            Collectiongets[0].SetActive(true);
        }
        else
        {
            collections[0].color = Color.gray;
            collectioncols[0].enabled = false;
        }
        if (PlayerPrefs.HasKey("2\u7B49"))
        {
            collections[1].color = Color.white;
            collectioncols[1].enabled = true;
            Collectiongets[1].SetActive(true);
        }
        else
        {
            collections[1].color = Color.gray;
            collectioncols[1].enabled = false;
        }
        if (PlayerPrefs.HasKey("3\u7B49"))
        {
            collections[2].color = Color.white;
            collectioncols[2].enabled = true;
            Collectiongets[2].SetActive(true);
        }
        else
        {
            collections[2].color = Color.gray;
            collectioncols[2].enabled = false;
        }
        if (PlayerPrefs.HasKey("4\u7B49"))
        {
            collections[3].color = Color.white;
            collectioncols[3].enabled = true;
            Collectiongets[3].SetActive(true);
        }
        else
        {
            collections[3].color = Color.gray;
            collectioncols[3].enabled = false;
        }
        if (PlayerPrefs.HasKey("5\u7B49"))
        {
            collections[4].color = Color.white;
            collectioncols[4].enabled = true;
            Collectiongets[4].SetActive(true);
        }
        else
        {
            collections[4].color = Color.gray;
            collectioncols[4].enabled = false;
        }

        // block is deactivated only after the 3-second fade-in coroutine has completed.
        yield return StartCoroutine(fade.FadeIn(3.0f));

        block.SetActive(false);
    }

    /// <summary>
    /// Resetting before PlayForward makes the reveal restart from the tween's first value, even if
    /// an earlier open or close left it partway through.
    /// </summary>
    public void OnCollection1()
    {
        rememories[0].GetComponent<TweenAlpha>().ResetToBeginning();
        rememories[0].GetComponent<TweenAlpha>().PlayForward();
        rememories[0].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollection2()
    {
        rememories[1].GetComponent<TweenAlpha>().ResetToBeginning();
        rememories[1].GetComponent<TweenAlpha>().PlayForward();
        rememories[1].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollection3()
    {
        rememories[2].GetComponent<TweenAlpha>().ResetToBeginning();
        rememories[2].GetComponent<TweenAlpha>().PlayForward();
        rememories[2].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollection4()
    {
        rememories[3].GetComponent<TweenAlpha>().ResetToBeginning();
        rememories[3].GetComponent<TweenAlpha>().PlayForward();
        rememories[3].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollection5()
    {
        rememories[4].GetComponent<TweenAlpha>().ResetToBeginning();
        rememories[4].GetComponent<TweenAlpha>().PlayForward();
        rememories[4].SetActive(true);
        block.SetActive(true);
    }

    public void MemoriesTweenFinished()
    {
        block.SetActive(false);
    }

    /// <summary>
    /// There is no reset here, so the reverse runs from whatever value the tween holds now. This
    /// class only ever sets the entry active, never inactive.
    /// </summary>
    public void OnCollectionClose1()
    {
        rememories[0].GetComponent<TweenAlpha>().PlayReverse();
        rememories[0].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollectionClose2()
    {
        rememories[1].GetComponent<TweenAlpha>().PlayReverse();
        rememories[1].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollectionClose3()
    {
        rememories[2].GetComponent<TweenAlpha>().PlayReverse();
        rememories[2].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollectionClose4()
    {
        rememories[3].GetComponent<TweenAlpha>().PlayReverse();
        rememories[3].SetActive(true);
        block.SetActive(true);
    }

    public void OnCollectionClose5()
    {
        rememories[4].GetComponent<TweenAlpha>().PlayReverse();
        rememories[4].SetActive(true);
        block.SetActive(true);
    }

    /// <summary>
    /// block is set first and never cleared here. The scene load waits until the 1-second FadeOut
    /// coroutine completes.
    /// </summary>
    public void OnHome()
    {
        block.SetActive(true);
        StartCoroutine(IHomeMove());
    }

    public void OnSelect()
    {
        block.SetActive(true);
        StartCoroutine(ISelectMove());
    }

    IEnumerator IHomeMove()
    {
        yield return StartCoroutine(fade.FadeOut(1.0f));

        SceneManager.LoadScene("Title");
    }

    IEnumerator ISelectMove()
    {
        yield return StartCoroutine(fade.FadeOut(1.0f));

        SceneManager.LoadScene("Select");
    }
}
