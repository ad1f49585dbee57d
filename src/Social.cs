/*
 * Starts sharing for the service chosen in type when OnSNS is called. For Twitter and LINE it
 * posts the service name to the share endpoint under ServerExamination.BaseURL, then opens that
 * service's compose URL with the returned text escaped. The All choice posts only a field value
 * and passes the reply to SocialConnector.Share with the screenshot path. LINE_FRIENDS opens a
 * fixed account page without any request.
 */
using UnityEngine;
using System.Collections;

public class Social:MonoBehaviour
{
	public enum SNSType
	{
		Twitter,
		LINE,
		LINE_FRIENDS,
		FaceBook,
		All,
	}

	public struct URL
	{
		public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE = "http://line.me/R/msg/text/?{0}";
		public const string LINE_FRIENDS = "https://line.me/R/ti/p/%40example";
		public const string FaceBook = "";
	}

	public SNSType type;
	public int field;

	void Start ()
	{
		Init ();
	}

	void Init ()
	{
	}

	IEnumerator IGetText (string downloadurl, int field, string type)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", type);
		form.AddField ("com", field);
		// The form sends "type" and "com"; the Twitter and LINE paths pass 0 for com, not the
		// serialized field.
		using (WWW www = new WWW (downloadurl, form)) {
			yield return www;
			Debug.Log (www.text);
			try {
				if (www.isDone && string.IsNullOrEmpty (www.error)) {
					SuccessFull (www.text);
				} else {
					Debug.Log (www.error);
					yield break;
				}
			} catch (System.Exception ex) {
				Debug.LogError (ex.Message);
				yield break;
			}
		}
	}

	public void OnSNS ()
	{
		if (AdUtility.IsAd) {
			//広告表示中はタブレットのみ２回タップしてしまう為、除外する
			AdInterstitial.IsExclusion = true;
		}
		switch (type) {
		case SNSType.Twitter:
			Twitter ();
			break;
		case SNSType.LINE:
			LINE ();
			break;
		case SNSType.LINE_FRIENDS:
			LINE_FRIENDS ();
			break;
		case SNSType.FaceBook:
			FaceBook ();
			break;
		case SNSType.All:
			Share();
			break;
		}
	}

	void Twitter ()
	{
		// Twitter and LINE post to the same endpoint; only the posted type value tells the two
		// requests apart.
		string downloadUrl = PublicMethod.StringBuild(ServerExamination.BaseURL,Constans.ShareURL);
		StartCoroutine (IGetText (downloadUrl, 0, "twitter"));
	}

	void LINE ()
	{
		string downloadUrl = PublicMethod.StringBuild(ServerExamination.BaseURL,Constans.ShareURL);
		StartCoroutine (IGetText (downloadUrl, 0, "line"));
	}

	void LINE_FRIENDS ()
	{
		//公式アカウントへ飛ぶ。
		Application.OpenURL ("https://line.me/R/ti/p/%40example");
	}

	void FaceBook ()
	{
		if (!string.IsNullOrEmpty (string.Empty)) {
			Application.OpenURL (string.Empty);
		}
	}

	void SuccessFull (string download_text)
	{
		string openUrl = string.Empty;

		if (type == SNSType.Twitter) {
			openUrl = string.Format ("https://twitter.com/intent/tweet?&text={0}", WWW.EscapeURL (download_text));
		} else if (type == SNSType.LINE) {
			openUrl = string.Format ("http://line.me/R/msg/text/?{0}", WWW.EscapeURL (download_text));
		}

		Application.OpenURL (openUrl);
	}

	void Share()
	{
		StartCoroutine (IShareText (0));
	}

	void ShareInField()
	{
		StartCoroutine(IShareText(field));
	}

	IEnumerator IShareText(int field = 0)
	{
		WWWForm form = new WWWForm ();
		// Share passes 0 here, while ShareInField passes the serialized field value.
		form.AddField ("com", field);
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL,Constans.ShareURL);
		using (WWW www = new WWW (texturl, form)) {
			yield return www;
			try {
				if (www.isDone && string.IsNullOrEmpty (www.error)) {
					Debug.Log("www.text----------->"+www.text);
					// An empty reply falls back to a fixed message, so the share call always gets
					// text; the image path comes from ScreenShot.FilePath.
					SocialConnector.Share(string.IsNullOrEmpty(www.text) ? "拡散！" : www.text, string.Empty, ScreenShot.FilePath);
				} else {
					Debug.Log (www.error);
					yield break;
				}
			} catch (System.Exception ex) {
				Debug.LogException (ex);
				yield break;
			}
		}
	}
}
