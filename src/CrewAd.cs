/*
 * Shows a web-view ad. Init attaches one WebViewObject, sets zero margins and loads the CrewData
 * URL, and the load and error receivers record whether loading succeeded. Show and Hide work only
 * after both a successful Init and a successful load; they toggle visibility and raise OnShow or
 * OnHide on every call. JavaScript messages from the page are logged and passed on through
 * OnJSEvent.
 */
using System;
using AdExtension;
using UnityEngine;

//クルー広告
public class CrewAd : MonoBehaviour
{

	//Property
	private bool isshow;

	//UnityView
	private WebViewObject self;

	/// <summary>
	/// Webビューの表示状態
	/// </summary>
	public bool IsShow
	{
		get
		{
			return isshow;
		}

		set
		{
			isshow = value;
			// Before Init the value is only stored, since there is no view to apply it to yet.
			if (self != null)
			{
				self.SetVisibility(isshow);
			}
		}
	}

	//Private
	private bool isinit = false;
	private bool isshowed = false;

	//Public
	/// <summary>
	/// 初期エラーだとfalse
	/// </summary>
	public event Action<bool, string> OnLoaded;
	/// <summary>
	/// 引数として渡されたJS内の値
	/// </summary>
	public event Action<string> OnJSEvent;
	public event Action OnShow;
	public event Action OnHide;

	public void Init(AdData.CrewData data)
	{


		// Runs once per component; later calls with other data are ignored while a view exists.
		if (self == null)
		{
			isinit = false;
			self = gameObject.AddComponent<WebViewObject>();

			self.Init(
				OnJSReceiver,
				true,
				(string.Empty),
				OnErrReceiver,
				OnLoadReceiver,
				true
			);


			try
			{
				SetUniWebViewMargin();
				self.LoadURL(data.URL);
				isinit = true;


			}
			catch (Exception e)
			{
				// Removing the failed view lets a later Init call start over.
				Destroy(self);
				self = null;
				AdDebug.LogWarning("Crew------->" + e.Message);
			}

		}
	}

	/// <summary>
	/// マージン設定
	/// </summary>
	void SetUniWebViewMargin()
	{
		try
		{
			self.SetMargins(0, 0, 0, 0);
		}
		catch (Exception e)
		{
			AdDebug.LogWarning("Crew------->" +e.Message);
			isinit = false;
			// Rethrows so that Init's catch tears the view down instead of going on to load the
			// URL.
			throw new Exception();
		}
	}

	/// <summary>
	/// Creativを表示する
	/// </summary>
	public void Show()
	{

		if (!isinit)
		{
			AdDebug.LogWarning("Crew--->Init Err!!");
			return;
		}

		if (!isshowed)
		{
			AdDebug.LogWarning("Crew--->Load Err!!");
			return;
		}

		IsShow = true;


		if (OnShow != null)
		{
			OnShow();
		}
	}

	/// <summary>
	/// Creativを非表示にする
	/// </summary>
	public void Hide()
	{

		if (!isinit)
		{
			AdDebug.LogWarning("Crew--->Init Err!!");
			return;
		}

		if (!isshowed)
		{
			AdDebug.LogWarning("Crew--->Load Err!!");
			return;
		}

		IsShow = false;

		if (OnHide != null)
		{
			OnHide();
		}
	}


	private void Loaded (bool issuccess,string message)
	{
		// An error callback after a successful load sets this back to false, which blocks Show and
		// Hide again.
		isshowed = issuccess;


		if (OnLoaded != null)
		{
			OnLoaded(issuccess, message);
		}
	}

	/// <summary>
	/// jsの値を取得できるコールバックなんだと思ったけど、
	/// jsCallbackが呼ばれた際のデータをラッピングする関数であっているのかはわからない
	/// </summary>
	/// <param name="message">Message.</param>
	void JSEvent(string message)
	{
		if (OnJSEvent != null)
		{
			OnJSEvent(message);
		}
	}

	void OnLoadReceiver (string message)
	{
		AdDebug.Log(string.Format("Crew---------->OnLoadReceiver\nmessage :{0}", message));

		Loaded(true, message);
	}

	void OnErrReceiver (string message) 
	{
		AdDebug.Log(string.Format("Crew---------->OnErrReceiver\nmessage :{0}", message));

		Loaded(false,message);
	}

	void OnJSReceiver (string message)
	{
		AdDebug.Log(string.Format("Crew---------->OnJSReceiver\nmessage :{0}", message));

		JSEvent(message);
	}
}
