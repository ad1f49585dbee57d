/*
 * Runs a paged book of creature pages. Init whitens the sprites of pages before the current stage,
 * opens on page stage_num - 1 and sets the arrow buttons. Each page turn hides the current page,
 * moves pagecnt, disables both arrows and plays the front and back flip tweens in 0.3-second
 * steps. It then shows the new page and restores the arrows through magicbookchange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_MagicBook : MonoBehaviour {
    //menu
    public GameObject bookbtn;//魔法の本ボタン
    public GameObject bookclose;//ステージに戻るボタン
    public GameObject bookback;//本の背景
    public GameObject magicbook;//魔法の本そのもの
    public GameObject bookleft;//本の左めくるボタン
    public GameObject bookright;//本の右めくるボタン
    private int pagecnt;//今何ページか

    //page
    public TweenAlpha pagefront;//めくってる表面
    public TweenAlpha pageback;//めくってる裏面

    public List<GameObject> pagebeasts = new List<GameObject>();//魔物一覧ページ用
    public List<TweenAlpha> pagetexts = new List<TweenAlpha>();//魔物一覧ページ用
    
    public void Init()
    {
        // Example: stage 3 whitens pages 0 and 1 and opens on page 2. stage_num must be at least
        // 1, or pagecnt indexes out of range.
        for (int i = 0; i < GameEngine.stage_num - 1; i++)
        {
            pagebeasts[i].GetComponent<UI2DSprite>().color = Color.white;
        }

        pagecnt = GameEngine.stage_num - 1;

        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].enabled = true;

        magicbookchange();
    }

    void magicbookchange()
    {
        if (pagecnt == 0)
        { 
            bookleft.SetActive(false);
            bookright.SetActive(true);
        }
        else if (pagecnt == 7)
        {
            // Page 7 is treated as the last page, so the right arrow is hidden there.
            bookleft.SetActive(true);
            bookright.SetActive(false);
        }
        else
        {
            bookleft.SetActive(true);
            bookright.SetActive(true);
        }
    }

    public void OnPageLeft()
    {
		AudioController.Play("pera");
        pagetexts[pagecnt].PlayReverse();
        pagebeasts[pagecnt].SetActive(false);
        pagecnt -= 1;

        // Both arrows stay disabled until the coroutine finishes, so a second turn cannot start in
        // the middle of the animation.
        bookleft.SetActive(false);
        bookright.SetActive(false);
        StartCoroutine(IPageLeft());
    }

    IEnumerator IPageLeft()
    {
        // Turning left plays the back face first and then the front; IPageRight uses the reverse
        // order.
        yield return new WaitForSeconds(0.3f);
        pageback.PlayForward();
		
        yield return new WaitForSeconds(0.3f);
        pageback.PlayReverse();
        pagefront.PlayForward();
        yield return new WaitForSeconds(0.3f);
        pagefront.PlayReverse();

        yield return new WaitForSeconds(0.3f);
        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].PlayForward();
        magicbookchange();
    }

    public void OnPageRight()
    {
		AudioController.Play("pera");
        pagetexts[pagecnt].PlayReverse();
        pagebeasts[pagecnt].SetActive(false);
        pagecnt += 1;

        bookleft.SetActive(false);
        bookright.SetActive(false);
        StartCoroutine(IPageRight());
    }

    IEnumerator IPageRight()
    {
        yield return new WaitForSeconds(0.3f);
        pagefront.PlayForward();
        yield return new WaitForSeconds(0.3f);
        pagefront.PlayReverse();
        pageback.PlayForward();

        yield return new WaitForSeconds(0.3f);
        pageback.PlayReverse();

        yield return new WaitForSeconds(0.3f);
        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].PlayForward();
        magicbookchange();
    }

    public void St08ColorChange()
    {
        pagebeasts[7].GetComponent<UI2DSprite>().color = Color.white;
    }
}
