/*
 * Checks that the game server answers and falls back to a backup base address when it does not,
 * exposing the result through static properties. A static constructor creates a persistent
 * GameObject carrying one instance of this component, so static callers can run coroutines through
 * it. IRequestWWW hands back the instance coroutine, which waits on a timeout-watching coroutine
 * and then either sets IsDone or calls RequestWWWFaild, which rewrites BaseURL. Callers should
 * yield on IRequestWWW before reading IsDone, IsTimeout or BaseURL.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ServerExamination : MonoBehaviour
{
	//MonoBehaviour
	private static readonly ServerExamination mMonoBehaviour;


	/// <summary>
	/// WWWで投げ終わりましたか？
	/// </summary>
	/// <returns><c>true</c>, if done was ised, <c>false</c> otherwise.</returns>
	public static bool IsDone{ get; private set; }

	public static bool IsTimeout{ get; private set; }

	public static string BaseURL{ get; private set; }

	//static constructer
	static ServerExamination ()
	{
		//GameObject
		GameObject mGameObject = new GameObject ("ServerExamination");
		//Component attach
		mMonoBehaviour = mGameObject.AddComponent<ServerExamination> ();
		//DontDestroyOnLoad
		GameObject.DontDestroyOnLoad (mGameObject);

		// BaseURL has no value yet when the static constructor runs, so this branch sets the
		// primary base address on first use of the class.
		if (string.IsNullOrEmpty (BaseURL)) {
			//初期値
			BaseURL = StringBuild ("https://game.example/",Constans.AppBundle, "/");
		}
	}

	public static IEnumerator IRequestWWW ()
	{
		return mMonoBehaviour._IRequestWWW ();
	}

	IEnumerator _IRequestWWW ()
	{
		string xmlurl = string.Empty;
		xmlurl = Constans.LoadXML_a_URL;	//初回接続アカウント登録　（0/init.php）
		string url = StringBuild (BaseURL, xmlurl, "?version=", Constans.バージョン);
		using (WWW www = new WWW (url)) {
			//コルーチンを渡しています。
			//5秒でタイムアウトしたい場合は"5f"と記述。
			var timeout = ResponceCheckForTimeOutWWW (www, 5f);
			yield return StartCoroutine (timeout);

			try {
				// An HTTP error, a timeout and an exception all call RequestWWWFaild, so BaseURL
				// points at the backup host after any failure.
				if (www.isDone && !IsTimeout) {
					//エラーがない場合、成功。
					if (string.IsNullOrEmpty (www.error)) {
						IsDone = true;
					} else {
						//HTTPエラー時　
						RequestWWWFaild ();
						//Error Message
						string mMessage = StringBuild ("エラーが発生しました。\n",
							                  "https://backup.example/", "に切り替えます。\n", www.error);
						Debug.LogWarning (mMessage);
					}
				} else {
					//タイムアウト時　
					RequestWWWFaild ();
					//Error Message
					string mMessage = StringBuild ("通信がタイムアウトしました\n",
						                  "https://backup.example/", "に切り替えます。");
					Debug.LogWarning (mMessage);
				}
			} catch (System.Exception ex) {
				//Error Message
				RequestWWWFaild ();
				//その他のエラー
				string mMessage = StringBuild ("サーバーと通信できません、ファイルの確認をして下さい。\n", ex.Message);
				Debug.LogError (mMessage);
			}
		}

		//絶対return nullを返すこと。
		yield return null;
	}

	/// <summary>
	/// ResponceCheckForTimeOut
	/// </summary>
	/// <returns>The check for time out WWW.</returns>
	/// <param name="www">Www.</param>
	/// <param name="timeout">秒数で指定</param>
	IEnumerator ResponceCheckForTimeOutWWW (WWW www, float timeout)
	{
		float requestTime = Time.time;

		//Init
		IsTimeout = false;

		while (false == www.isDone) {
			// Time.time is scaled game time, read once per frame; with timeout 5 and a start at
			// 10.0 the loop stops on the first frame at or past 15.0.
			if (Time.time - requestTime < timeout) {
				yield return null;
			} else {
				IsTimeout = true;
				break;
			}
		}
		yield return null;
	}

	/// <summary>
	/// 通信失敗時
	/// </summary>
	void RequestWWWFaild ()
	{
		IsDone = false;
		//通信失敗時のURLに切り替える
		BaseURL = StringBuild ("https://backup.example/", Constans.AppBundle, "/");
	}

	/// <summary>
	/// Appends each argument's string form in order; a null argument adds nothing.
	/// </summary>
	static string StringBuild (params object[] objects)
	{
		StringBuilder stringbulder = new StringBuilder ();
		//文字列連結
		for (int i = 0; i < objects.Length; i++) {
			stringbulder.Append (objects [i]);
		}
		return stringbulder.ToString ();
	}
}
