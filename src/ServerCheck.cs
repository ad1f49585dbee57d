/*
 * Runs startup checks as a coroutine. Without network it shows popup and stops; otherwise it runs
 * ICheck's steps in order and then loads movescene additively.
 */
using System.Collections;
using UnityEngine;
using PririVan;
using UnityEngine.SceneManagement;

public class ServerCheck : MonoBehaviour
{
    [SerializeField]
    GameObject popup;
    [SerializeField]
    string movescene = "Title";
    // Use this for initialization
    IEnumerator Start()
    {
        PlayerPrefs.SetString("最初の起動", "最初");

        var reachable = Application.internetReachability;

        if (reachable == NetworkReachability.NotReachable)
        {
            yield return null;
            // Shown one frame later; no scene is loaded on this path.
            popup.SetActive(true);
            yield break;
        }

        yield return StartCoroutine(ICheck());






        // An empty movescene skips loading. The current scene stays loaded because the mode is
        // Additive.
        if (!string.IsNullOrEmpty(movescene)) SceneManager.LoadSceneAsync(movescene, LoadSceneMode.Additive);

    }
    IEnumerator ICheck()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        // The indicator spins while each step finishes before the next one starts. The last two
        // IEnumerators are yielded directly, which Unity also runs as nested coroutines.
        Handheld.StartActivityIndicator();




        yield return StartCoroutine(ServerExamination.IRequestWWW());
        Debug.Log("サーバーとの通信チェック-----終了");



        yield return StartCoroutine(InstallCheck.IEexecution());
        Debug.Log("インストールチェック-----終了");
        
        yield return StartCoroutine(DataTransmission.LogToServer());
        Debug.Log("DBに登録-----終了");
        yield return LoadXmlUtility.ILoad();
        yield return AdDataUtility.IDataDeserialize();

        Handheld.StopActivityIndicator();
        yield return null;



    }







}
