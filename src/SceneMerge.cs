/*
 * Loads the scenes named in loadscenes additively and keeps a name-to-Scene map so callers can
 * reach a loaded scene, its root objects or a component on them. The static methods forward to the
 * singleton Instance, so a SceneMerge must exist before they are called. GetScene and
 * GetSceneRootObject depend on LoadScenes having finished, because the map is filled only at the
 * end of that coroutine. Stage lookups use the entries of the SceneData asset and names made of
 * Stage plus a two-digit number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーンマージクラス
/// </summary>
public class SceneMerge : Singleton<SceneMerge>
{
    [SerializeField]
    private SceneData scenedata;

    /// <summary>
    /// メモリに読み込むシーンの名前を保持するリスト
    /// </summary>
    [SerializeField]
    public List<string> loadscenes = new List<string>();
    /// <summary>
    /// Keyed by scene name and filled only by ILoadScenes; lookups through _GetScene fail until
    /// that coroutine has run to its end.
    /// </summary>
    private Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();

    [SerializeField]
    public List<string> editorscenes = new List<string>();

    private void Awake()
    {
        //インスタンスのチェック
        if (CheckInstance())
        {
            // Renames the object only when CheckInstance returns true.
            gameObject.name = "SceneMerge";
        }
    }
    /// <summary>
    /// シーン初期化
    /// </summary>
    public static void SceneInit()
    {
    }
    
    public static string GetActiveSceneName() 
    {
        return SceneManager.GetActiveScene().name;
    }

    public static int GetActiveSceneID() 
    {
        int id = -1;
        // Every "Stage" in the name is removed before parsing, so "Stage07" becomes "07" and gives
        // 7. A name that is not a number gives -1.
        string strid = GetActiveSceneName().Replace("Stage", string.Empty);
        if (!int.TryParse(strid, out id)) id = -1;
        return id;
    }


    #region ステージシーン周り

    /// <summary>
    /// ステージシーンの数を取得
    /// </summary>
    /// <returns>ステージシーン数</returns>
    public static int StageSceneCount()
    {
        return Instance._StageSceneCount();
    }

    /// <summary>
    /// 次のステージシーンの名前を取得する
    /// </summary>
    /// <returns>次のステージ名</returns>
    public static string NextStageSceneName()
    {
        return Instance._NextStageSceneName();
    }


    private int _StageSceneCount()
    {
        // Counts every entry whose name contains Stage anywhere, not only names that start with
        // it.
        return scenedata.SceneInfos.Count((stage) => stage.name.Contains("Stage"));
    }

    private string _NextStageSceneName()
    {
        int _activesceneid = GetActiveSceneID();
        // An active scene whose name is not a stage number gives -1, so play starts from the first
        // stage.
        if (_activesceneid == -1)
        {
            return "Stage01";
        }
        // With Stage07 active the id is 7 and the format d2 gives Stage08; with Stage09 the result
        // is Stage10, since d2 pads to at least two digits.
        string loadscene = PublicMethod.StringBuild("Stage", (_activesceneid + 1).ToString("d" + 2));
        // Exactly one matching entry is required; when the next stage is absent, as after the last
        // one, or listed twice, the result wraps to Stage01.
        if (scenedata.SceneInfos.Count(info => info.name == loadscene) == 1)
        {
            return loadscene;
        }
        else
        {
            return "Stage01";
        }
    }
    #endregion

    #region シーンを使いやすい形にして取得

    /// <summary>
    /// 登録してるシーンをSceneで返すメソッド
    /// </summary>
    /// <param name="scenename">欲しいシーンの名前</param>
    /// <returns>シーン</returns>
    public static Scene GetScene(string scenename)
    {
        return Instance._GetScene(scenename);
    }

    /// <summary>
    /// シーンに登録されてるGameObjectのリストを返すメソッド
    /// </summary>
    /// <param name="scenename">欲しいシーン名</param>
    /// <returns></returns>
    public static List<GameObject> GetSceneRootObject(string scenename)
    {
        return Instance._GetScene(scenename).GetRootGameObjects().ToList();
    }
    /// <summary>
    /// ジェネリックタイプを指定してシーンのルートGameObjectから最初に見つかったコンポーネントを返すメソッド
    /// </summary>
    /// <typeparam name="T">欲しいクラスのジェネリックタイプ</typeparam>
    /// <param name="scenename">欲しいシーン名</param>
    /// <returns></returns>
    public static T GetSceneRootObject<T>(string scenename) where T : MonoBehaviour
    {
        T root = null;
        List<GameObject> gameobjects = Instance._GetScene(scenename).GetRootGameObjects().ToList();
        for( int i = 0; i < gameobjects.Count; i++)
        {
            // Only root objects are checked, in the order GetRootGameObjects returns them;
            // components on children are not found, and null comes back when no root has one.
            root = gameobjects[i].GetComponent<T>();
            if (root != null)
	        {
		        break;
	        }
        }
        return root;
    }

    /// <summary>
    /// 登録してるシーンをSceneで返すメソッド
    /// </summary>
    /// <param name="scenename">欲しいシーンの名前</param>
    /// <returns>シーン</returns>
    private Scene _GetScene(string scenename)
    {
        // An unregistered name logs an error and returns the active scene rather than failing, so
        // the caller gets a valid but possibly different scene.
        Scene getscene = SceneManager.GetActiveScene();
        if (scenes.ContainsKey(scenename))
        {
            getscene = scenes[scenename];
        }
        else
        {
            Debug.LogError(string.Format("{0}は読み込まれていないよ！！！", scenename));
        }
        return getscene;
    }
    #endregion

    #region シーン読み込み
    /// <summary>
    /// loadscenes記載のシーンを全て読み込む
    /// </summary>
    /// <returns>メソッドでコールしたコルーチンを返す</returns>
    public static Coroutine LoadScenes()
    {
        return Instance._LoadScenes();
    }

    private Coroutine _LoadScenes() 
    {
        return StartCoroutine(ILoadScenes());
    }

    private IEnumerator ILoadScenes()
    {
        int scenecount = SceneManager.sceneCount;
        // まずシーン内での読み込み予定のあるシーンアンロード
        // Walks from the last scene, so an unload does not shift the scenes still to be checked.
        for(int i = scenecount - 1; i >= 0; i--)
        {
            var editscene = SceneManager.GetSceneAt(i);
            // Any loaded scene whose name is in loadscenes is unloaded first, so the additive
            // loads below do not leave two copies of it.
            loadscenes.ForEach(
                (loadscene) =>
                {
                if (editscene.name == loadscene)
                    {
                        SceneManager.UnloadScene(loadscene);
                    }
                });
            // Waits one frame after each scene is checked.
            yield return null;
        }
        //読み込むシーン名をリストから順々に追加して読み込む
        for( int i = 0; i < loadscenes.Count; i++)
        {

            var asyncscene = SceneManager.LoadSceneAsync(loadscenes[i], LoadSceneMode.Additive);
            // Each load is awaited before the next one starts, so scenes load in the order of
            // loadscenes.
            yield return new WaitWhile(() => !asyncscene.isDone);
        }

        scenecount = SceneManager.sceneCount;
        for (int i = 0; i < scenecount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            // ContainsValue skips scenes already mapped, so a later call adds only scenes that are
            // not stored yet, and waits one frame after each one it adds.
            if (!scenes.ContainsValue(scene))
            {
                scenes[scene.name] = scene;
                yield return null;
            }
        }
        yield return null;
    }
    #endregion
}
