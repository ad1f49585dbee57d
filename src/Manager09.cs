/*
 * Runs a stage where six medicines, two of each of three kinds, are dropped into three bags with
 * two slots each. Start grants the three medicine items and shows their count labels. Each
 * OnMedicBagN call reads which medicine item state is present, records that kind in the bag's next
 * slot, shows a placed-medicine object and lowers that kind's count. After the sixth placement,
 * MedicCheck tests the pairings. A correct set sets clearcnt to 1, which BackBtnAction later turns
 * into StageClear; a wrong set resets all counts, slots and objects and grants the items again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager09 : GameManager
{
    [System.Serializable]
    public class St09Obj
    {

    }
    [System.Serializable]
    public class St09UpObj
    {

    }
    [System.Serializable]
    public class St09ColObj
    {

    }
    [System.Serializable]
    public class St09TweenObj
    {

    }
    [Header("St09変数")]
    [SerializeField]
    St09Obj st09;
    [SerializeField]
    St09UpObj st09up;
    [SerializeField]
    St09ColObj st09col;
    [SerializeField]
    St09TweenObj st09tween;

    /// <summary>
    /// Remaining medicines per kind, indexed by kind minus one; each kind starts at two.
    /// </summary>
    List<int> medicnum = new List<int>() { 2, 2, 2 };
    public List<UILabel> numtext;
    /// <summary>
    /// Each list's first digit is the bag and its second is the medicine kind. The lists are
    /// indexed by the global placement count, so each needs at least six entries, and the reset
    /// loop needs all nine to share medic1_1's length.
    /// </summary>
    public List<GameObject> medic1_1;
    public List<GameObject> medic1_2;
    public List<GameObject> medic1_3;
    public List<GameObject> medic2_1;
    public List<GameObject> medic2_2;
    public List<GameObject> medic2_3;
    public List<GameObject> medic3_1;
    public List<GameObject> medic3_2;
    public List<GameObject> medic3_3;
    /// <summary>
    /// Total placements across all bags; reaching 6 triggers MedicCheck.
    /// </summary>
    int mediccnt;
    /// <summary>
    /// Next slot index per bag. It stops at 1, so a third medicine put into the same bag overwrites
    /// slot 1.
    /// </summary>
    int medic1cnt, medic2cnt, medic3cnt;
    /// <summary>
    /// Is 0 while unsolved, 1 after a correct MedicCheck, and 2 once BackBtnAction has started
    /// StageClear.
    /// </summary>
    int clearcnt;
    /// <summary>
    /// Each slot holds a medicine kind 1–3, or 0 while empty.
    /// </summary>
    List<int> bag1 = new List<int>() { 0, 0 };
    List<int> bag2 = new List<int>() { 0, 0 };
    List<int> bag3 = new List<int>() { 0, 0 };

    // Use this for initialization
    protected override IEnumerator Start()
    {
        // The count labels are enabled before base.Start runs.
        for (int i = 0; i < numtext.Count; i++)
        {
            numtext[i].SetActive(true);
        }
        // Grants all three medicine items at stage start; MedicCheck grants them again the same
        // way on a wrong answer.
        ItemGet("item_medicinebox_st09_1", false, false);
        ItemGet("item_medicinebox_st09_2", false, false);
        ItemGet("item_medicinebox_st09_3", false, false);

        yield return StartCoroutine(base.Start());
        //ステージ固有初期化処理
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        // Runs only after base.Start has finished and the short wait has passed.
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ09セリフ", 0);
    }

    //stage固有のアップデート
    protected override void StageUpdate()
    {

    }

    //ギミック時のイベントを各ステージで記述
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        //ギミックタップ判定
        string gimmic_name = string.Empty;
        string gimmic_name2 = string.Empty;


        if (obj3d != null)
        {
            gimmic_name = obj3d.name;
        }
        if (obj2d != null)
        {
            gimmic_name2 = obj2d.name;
        }
    }

    //ロケーション時のイベントを各ステージで記述
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    //タップボタンイベントを各ステージで記述
    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction(text_gimmic);
    }

    //バックボタン時のイベントを各ステージで記述
    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // Fires only after a correct MedicCheck. Incrementing clearcnt to 2 keeps later back
        // presses from starting StageClear again.
        if (clearcnt == 1)
        {
            clearcnt++;
            UpscreenClose(true);
            StartCoroutine(StageClear());
        }
    }


    public void OnMedicBag()
    {
        TextShow("ステージ09セリフ", 3);
    }

    /// <summary>
    /// Places the selected medicine into bag 1. Kinds are tested in the order 1, 2, 3, so the first
    /// state found wins; with none present, nothing happens.
    /// </summary>
    public void OnMedicBag1()
    {
        if (item.item_state.Contains("item_medicinebox_st09_1_u"))
        {
            // Trace: the first placement writes slot 0 and moves medic1cnt to 1; the second writes
            // slot 1.
            bag1[medic1cnt] = 1;
            if (medic1cnt < 1)
            {
                medic1cnt++;
            }
            medic1_1[mediccnt].SetActive(true);
            mediccnt++;
            // Each kind starts at 2, so its second placement brings the count to 0. That consumes
            // the item and hides its label.
            medicnum[0]--;
            numtext[0].text = medicnum[0].ToString();
            if (medicnum[0] == 0)
            {
                ItemUse("item_medicinebox_st09_1");
                numtext[0].gameObject.SetActive(false);
            }
            // All six medicines are placed at this point, so the pairing is checked.
            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
        else if (item.item_state.Contains("item_medicinebox_st09_2_u"))
        {
            bag1[medic1cnt] = 2;
            if (medic1cnt < 1)
            {
                medic1cnt++;
            }
            medic1_2[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[1]--;
            numtext[1].text = medicnum[1].ToString();
            if (medicnum[1] == 0)
            {
                ItemUse("item_medicinebox_st09_2");
                numtext[1].gameObject.SetActive(false);
            }
            if (mediccnt == 6)
            {

                MedicCheck();
            }

        }
        else if (item.item_state.Contains("item_medicinebox_st09_3_u"))
        {
            bag1[medic1cnt] = 3;
            if (medic1cnt < 1)
            {
                medic1cnt++;
            }
            medic1_3[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[2]--;
            numtext[2].text = medicnum[2].ToString();
            if (medicnum[2] == 0)
            {
                ItemUse("item_medicinebox_st09_3");
                numtext[2].gameObject.SetActive(false);
            }
            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
    }
    /// <summary>
    /// Same flow as OnMedicBag1, writing bag2 through medic2cnt and showing the medic2 objects.
    /// </summary>
    public void OnMedicBag2()
    {
        if (item.item_state.Contains("item_medicinebox_st09_1_u"))
        {
            bag2[medic2cnt] = 1;
            if (medic2cnt < 1)
            {
                medic2cnt++;
            }
            medic2_1[mediccnt].SetActive(true);
            mediccnt++;

            medicnum[0]--;
            numtext[0].text = medicnum[0].ToString();
            if (medicnum[0] == 0)
            {
                ItemUse("item_medicinebox_st09_1");
                numtext[0].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
        else if (item.item_state.Contains("item_medicinebox_st09_2_u"))
        {
            bag2[medic2cnt] = 2;
            if (medic2cnt < 1)
            {
                medic2cnt++;
            }
            medic2_2[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[1]--;
            numtext[1].text = medicnum[1].ToString();
            if (medicnum[1] == 0)
            {
                ItemUse("item_medicinebox_st09_2");
                numtext[1].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
        else if (item.item_state.Contains("item_medicinebox_st09_3_u"))
        {
            bag2[medic2cnt] = 3;
            if (medic2cnt < 1)
            {
                medic2cnt++;
            }
            medic2_3[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[2]--;
            numtext[2].text = medicnum[2].ToString();
            if (medicnum[2] == 0)
            {
                ItemUse("item_medicinebox_st09_3");
                numtext[2].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
    }
    /// <summary>
    /// Same flow as OnMedicBag1, writing bag3 through medic3cnt and showing the medic3 objects.
    /// </summary>
    public void OnMedicBag3()
    {
        if (item.item_state.Contains("item_medicinebox_st09_1_u"))
        {
            bag3[medic3cnt] = 1;
            if (medic3cnt < 1)
            {
                medic3cnt++;
            }
            medic3_1[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[0]--;
            numtext[0].text = medicnum[0].ToString();
            if (medicnum[0] == 0)
            {
                ItemUse("item_medicinebox_st09_1");
                numtext[0].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
        else if (item.item_state.Contains("item_medicinebox_st09_2_u"))
        {
            bag3[medic3cnt] = 2;
            if (medic3cnt < 1)
            {
                medic3cnt++;
            }
            medic3_2[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[1]--;
            numtext[1].text = medicnum[1].ToString();
            if (medicnum[1] == 0)
            {
                ItemUse("item_medicinebox_st09_2");
                numtext[1].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {
                MedicCheck();
            }
        }
        else if (item.item_state.Contains("item_medicinebox_st09_3_u"))
        {
            bag3[medic3cnt] = 3;
            if (medic3cnt < 1)
            {
                medic3cnt++;
            }
            medic3_3[mediccnt].SetActive(true);
            mediccnt++;
            medicnum[2]--;
            numtext[2].text = medicnum[2].ToString();
            if (medicnum[2] == 0)
            {
                ItemUse("item_medicinebox_st09_3");
                numtext[2].gameObject.SetActive(false);
            }

            if (mediccnt == 6)
            {

                MedicCheck();
            }
        }
    }
    /// <summary>
    /// Accepts only bag1 = {1,2}, bag2 = {1,3} and bag3 = {2,3}, with slot order ignored. For
    /// example, bag1 2,1, bag2 3,1 and bag3 2,3 passes, but swapping any medicine between two bags
    /// fails.
    /// </summary>
    void MedicCheck()
    {
        if ((bag1[0] == 1 && bag1[1] == 2) || (bag1[0] == 2 && bag1[1] == 1))
        {
            if ((bag2[0] == 1 && bag2[1] == 3) || (bag2[0] == 3 && bag2[1] == 1))
            {
                if ((bag3[0] == 2 && bag3[1] == 3) || (bag3[0] == 3 && bag3[1] == 2))
                {
                    //クリア
                    clearcnt++;
                    // Setting clearcnt to 1 arms BackBtnAction to close the up screen and run
                    // StageClear.
                    TextShow("ステージ09セリフ", 7);

                }
                else
                {
                    // A wrong third bag gets the same reset as a wrong first or second bag.
                    TextShow("ステージ09セリフ", 5);
                    // Resetting the placement count lets the next six placements trigger
                    // MedicCheck again.
                    mediccnt = 0;
                    //おかしい
                    for (int i = 0; i < medicnum.Count; i++)
                    {
                        // Restores both medicines of each kind and re-shows labels that were
                        // hidden when a count reached zero.
                        medicnum[i] = 2;
                        numtext[i].gameObject.SetActive(true);
                        numtext[i].text = medicnum[i].ToString();
                    }
                    //薬を取り戻す
                    ItemGet("item_medicinebox_st09_1", false, false);
                    ItemGet("item_medicinebox_st09_2", false, false);
                    ItemGet("item_medicinebox_st09_3", false, false);
                    // Slot indices and bag contents go back to empty so new placements start at
                    // slot 0.
                    medic1cnt = 0; medic2cnt = 0; medic3cnt = 0;
                    bag1[0] = bag1[1] = bag2[0] = bag2[1] = bag3[0] = bag3[1] = 0;
                    // Hides every placed-medicine object in all nine lists, using medic1_1's
                    // length for each one.
                    for (int a = 0; a < medic1_1.Count; a++)
                    {
                        medic1_1[a].SetActive(false); medic1_2[a].SetActive(false); medic1_3[a].SetActive(false);
                        medic2_1[a].SetActive(false); medic2_2[a].SetActive(false); medic2_3[a].SetActive(false);
                        medic3_1[a].SetActive(false); medic3_2[a].SetActive(false); medic3_3[a].SetActive(false);
                    }
                }
            }
            else
            {
                // Reset when bag1 is correct but bag2 is wrong.
                TextShow("ステージ09セリフ", 5);
                mediccnt = 0;
                //おかしい
                for (int i = 0; i < medicnum.Count; i++)
                {
                    medicnum[i] = 2;
                    numtext[i].gameObject.SetActive(true);
                    numtext[i].text = medicnum[i].ToString();
                }
                //薬を取り戻す
                ItemGet("item_medicinebox_st09_1", false, false);
                ItemGet("item_medicinebox_st09_2", false, false);
                ItemGet("item_medicinebox_st09_3", false, false);
                medic1cnt = 0; medic2cnt = 0; medic3cnt = 0;
                bag1[0] = bag1[1] = bag2[0] = bag2[1] = bag3[0] = bag3[1] = 0;
                for (int a = 0; a < medic1_1.Count; a++)
                {
                    medic1_1[a].SetActive(false); medic1_2[a].SetActive(false); medic1_3[a].SetActive(false);
                    medic2_1[a].SetActive(false); medic2_2[a].SetActive(false); medic2_3[a].SetActive(false);
                    medic3_1[a].SetActive(false); medic3_2[a].SetActive(false); medic3_3[a].SetActive(false);
                }
            }
        }
        else
        {
            // Reset when bag1 is wrong; bags 2 and 3 are not examined.
            TextShow("ステージ09セリフ", 5);
            mediccnt = 0;
            //おかしい
            for (int i = 0; i < medicnum.Count; i++)
            {
                medicnum[i] = 2;
                numtext[i].gameObject.SetActive(true);
                numtext[i].text = medicnum[i].ToString();
            }
            //薬を取り戻す
            ItemGet("item_medicinebox_st09_1", false, false);
            ItemGet("item_medicinebox_st09_2", false, false);
            ItemGet("item_medicinebox_st09_3", false, false);
            medic1cnt = 0; medic2cnt = 0; medic3cnt = 0;
            bag1[0] = bag1[1] = bag2[0] = bag2[1] = bag3[0] = bag3[1] = 0;
            for (int a = 0; a < medic1_1.Count; a++)
            {
                medic1_1[a].SetActive(false); medic1_2[a].SetActive(false); medic1_3[a].SetActive(false);
                medic2_1[a].SetActive(false); medic2_2[a].SetActive(false); medic2_3[a].SetActive(false);
                medic3_1[a].SetActive(false); medic3_2[a].SetActive(false); medic3_3[a].SetActive(false);
            }
        }
    }





}
