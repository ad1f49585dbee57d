/*
 * Shows floating text popups from pooled NumberTextScript objects, either one object per character
 * or a single scaled object. Each popup moves upward while fading out and is then returned to the
 * pool. Popup starts one Execute coroutine per request, and count limits how many run at once,
 * falling as each one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupDamageGen : BaseObject
{
    [SerializeField]
    GameObject textobj;
    int count;
    bool loop = true;

    public PopupDamageGen()
    {
        
    }
    public void Init()
    {
        count = 0;
    }
    public void Popup(Vector2 screenpos, string text, bool onestr = true, float scale = 1f)
    {

        // Requests beyond 20 running popups are dropped rather than queued; Init resets the
        // counter.
        if (count >= 20) return;
        count++;
        StartCoroutine(Execute(screenpos, text, onestr, scale));

    }
    

    IEnumerator Execute(Vector2 screenpos, string text, bool onestr, float scale)
    {
        var texts = new List<NumberTextScript>();
        string text2 = text;
        Transform target = null;
        if (onestr)
        {
            
            // Characters appear 0.03 seconds apart. The first is placed at screenpos under
            // CacheTransform, and each later one is parented to it and shifted right by Width
            // times its index, so moving the first moves the whole string.
            for (int i = 0; i < text2.Length; i++)
            {
                var obj = ObjectPool.GetGameObject(textobj).GetComponent<NumberTextScript>();
                var pos = Vector3.zero;
                if (i == 0)
                {
                    target = obj.CacheTransform;

                    obj.SetTransForm(CacheTransform, (Vector3)screenpos);




                }
                else
                {

                    obj.SetTransForm(target, pos + Vector3.right * obj.Width * (i));


                }
                obj.Text = text2[i].ToString();
                texts.Add(obj);
                yield return new WaitForSeconds(0.03f);
            }
            while (!texts.TrueForAll((NumberTextScript t) => t.IsFinish)) yield return null;

        }
        else
        {
            var obj = ObjectPool.GetGameObject(textobj).GetComponent<NumberTextScript>();
            obj.SetTransForm(CacheTransform, Vector3.zero);
            // Scale applies to x and y only; z stays 1.
            var vec = Vector3.one * scale;
            vec.z = 1f;
            obj.LocalScale = vec;
            obj.Text = text;
            texts.Add(obj);
        }
        yield return new WaitForSeconds(0.1f);
        float starttime = Time.timeSinceLevelLoad;
        float interval = 0.5f;
        float diff = Time.timeSinceLevelLoad - starttime;
        // Only texts[0] is moved, 256 units up at dist units per second, so about 128 units during
        // the 0.5-second fade.
        Vector3 targetpos = texts[0].LocalPosition + Vector3.up * 256;
        float dist = Vector3.Distance(targetpos, texts[0].LocalPosition);
        while (diff <= interval)
        {
            texts[0].LocalPosition += Vector3.up * Time.deltaTime * dist;
            float distance = Vector3.Distance(targetpos, texts[0].LocalPosition);
            // The remaining-distance ratio starts at 1 and is about 0.5 when the fade ends, so
            // alpha is updated every frame from 1 down to 0. diff only advances inside this
            // branch.
            if (distance / dist >= 0.35f)
            {
                diff = Time.timeSinceLevelLoad - starttime;
                for (int i = 0; i < texts.Count; i++)
                {
                    float alpha = Mathf.Lerp(1f, 0f, diff / interval);
                    texts[i].Alpha = alpha;
                }
            }



            yield return null;

        }
        for (int i = 0; i < texts.Count; i++)
        {
            ObjectPool.ReleaseGameObject(texts[i].CacheGameObject, false);
            // Characters after the first were children of the first, so they are moved back under
            // CacheTransform after release.
            if (i >= 1) texts[i].Parent = CacheTransform;
        }
        texts.Clear();
        if (count > 0) count--;










    }


}
