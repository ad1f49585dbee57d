/*
 * Runs startup as a coroutine: loads XML, restarts data deserialization and copies its progress
 * into the label and slider each frame, then initialises the interstitial and ad manager
 * singletons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AdExtension;

public class AdTest : MonoBehaviour
{
    [SerializeField]
    private Text rate;

    [SerializeField]
    private Slider progressbar;

    private IEnumerator Start()
    {
        rate.text = "Load XML...";
        yield return LoadXmlUtility.ILoad();

        rate.text = "Load XML Finish";
        yield return null;

        // バージョンが更新されていることもあるので、データを再取得をする
        StartCoroutine(AdDataUtility.IDataDeserialize(1f));

        while (!AdDataUtility.IsDone)
        {
            rate.text = AdDataUtility.ProgressRate.ToString("0.00") + "%";
            progressbar.value = AdDataUtility.Progress;
            yield return null;
        }

        yield return null;

        // Reached only after IsDone turns true.
        AdExtension.Singleton<AdInterstitial>.Instance.Init();
        Singleton<AdManager>.Instance.Init();

        yield return null;
        rate.text = "Completed!";
    }
}
