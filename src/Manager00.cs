/*
 * A stage manager built on GameManager. It shows the move tool once the base Start coroutine
 * completes, and its other overrides call the base behaviour. GetDummy gives the item "duck" and
 * passes it to UpscreenShow.
 */
using UnityEngine;
using System.Collections;
using UI = UnityEngine.UI;

public class Manager00 : GameManager
{
    protected override IEnumerator Start()
    {
        // The move tool is activated only after base.Start has run to completion.
        yield return StartCoroutine(base.Start());

		ui.tool.move.obj.SetActive (true);
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string no_3d = string.Empty;
        string no_2d = string.Empty;
        if (obj3d != null)
        {
            no_3d = obj3d.name;
                switch (no_3d)
                {
                }
        }
        if (obj2d != null)
        {
            no_2d = obj2d.name;
        }
    }


    public override void LocationEvent(int screen_num)
    {
        switch (screen_num)
        {
        }
    }

    public override void TapBtnAction(string text_gimmic = "")
    {
        base.TapBtnAction();
        switch(ui.text.text_gimmic)
        {
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }


    // Dummy
    public void GetDummy()
    {
        ItemGet("duck");
        UpscreenShow("duck", "upscreen");
    }
}
