/*
 * Sends device and app data to servers in two independent ways. The static IPostRequest and
 * IGetRequest need the id that InstallCheck stores in PlayerPrefs. They add it with the OS and app
 * id, wait up to five seconds and then call SuccessAction or ErrAction, and LogToServer posts
 * through IPostRequest. The instance side, started from Start when auto is set, builds a
 * hash/os/version payload. It sends that payload to member_check_url only when transmission is
 * set, showing the device activity indicator meanwhile.
 */
using UnityEngine;
using System;
using System.Collections;

namespace PririVan
{
    /// <summary>
    /// 自社サーバー通信処理
    /// 
    /// ユーザーの端末、バージョン等情報を送信します。
    /// </summary>
    public class DataTransmission : MonoBehaviour
    {
        public bool transmission = false;
        public bool auto = false;
        private string member_check_url = "None";
        /// <summary>
        /// These static callbacks are shared by all requests; whichever is assigned when a request
        /// finishes is the one invoked.
        /// </summary>
        public static System.Action SuccessAction { get; set; }
        public static System.Action ErrAction { get; set; }
        public static bool IsDone { get; private set; }
        public static bool IsTimeout { get; private set; }

        public static IEnumerator IPostRequest(string url, params PostData[] postdata)
        {
            // Without a stored id the request ends immediately and neither callback runs.
            if (!PlayerPrefs.HasKey("クッキー"))
                yield break;

            WWWForm adddata = new WWWForm();
            adddata.AddField("hash", PlayerPrefs.GetString("クッキー"));
            adddata.AddField("os", Constans.OS);
            string aid = GetAID();

            if (string.IsNullOrEmpty(aid))
            {
                Debug.LogWarning("aid None!!!");
                yield break;
            }

            adddata.AddField("aid", aid);
            // Only string and int values are added; a PostData of any other type is left out of
            // the form.
            for (int i = 0; i < postdata.Length; i++)
            {
                Type dest = postdata[i].Value.GetType();
                if (dest == typeof(string))
                    adddata.AddField(postdata[i].Key, postdata[i].Value.ToString());
                else if (dest == typeof(int))
                    adddata.AddField(postdata[i].Key, (int)postdata[i].Value);
            }

            using (WWW www = new WWW(url, adddata))
            {
                // Being static, this method cannot call StartCoroutine, so it yields the timeout
                // enumerator itself for the runner to step through.
                yield return ResponceCheckForTimeOutWWW(www, 5);
                try
                {
                    // After a timeout isDone is still false, so no callback runs and nothing is
                    // logged.
                    if (www.isDone)
                    {
                        // The response body is logged before the error check, on success and on
                        // failure alike.
                        Debug.Log("www.text-------->" + www.text);
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();
                            string message = PublicMethod.StringBuild("DataTransmission-->IPostRequest Warning!!!\n", www.error);
                            Debug.LogWarning(message);
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex);
                    yield break;
                }
            }
        }
        /// <summary>
        /// Same as IPostRequest but sends everything in the query string. Each GetData adds
        /// whatever its ToString returns ("&key=value", the value escaped) directly after the aid
        /// parameter; the hash is escaped too.
        /// </summary>
        public static IEnumerator IGetRequest(string url, params GetData[] getdata)
        {
            if (!PlayerPrefs.HasKey("クッキー"))
                yield break;
            System.Text.StringBuilder adddata = new System.Text.StringBuilder();
            adddata.Append(url);
            adddata.Append(string.Format("?hash={0}", WWW.EscapeURL(PlayerPrefs.GetString("クッキー"))));
            adddata.Append(string.Format("&os={0}", Constans.OS));
            string aid = GetAID();
            if (string.IsNullOrEmpty(aid))
            {
                Debug.LogWarning("aid None!!!");
                yield break;
            }
            adddata.Append(string.Format("&aid={0}", aid));
            for (int i = 0; i < getdata.Length; i++)
            {
                adddata.Append(getdata[i].ToString());
            }
            string requesturl = adddata.ToString();
            // The whole request URL, including the hash, is written to the log.
            var log = PublicMethod.StringBuild("DataTransmission-->IGetRequest：", requesturl);
            Debug.Log(log);
            using (WWW www = new WWW(requesturl))
            {
                yield return ResponceCheckForTimeOutWWW(www, 5);
                try
                {
                    // As in IPostRequest, a timeout leaves isDone false, so the request ends
                    // silently.
                    if (www.isDone)
                    {
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            if (ErrAction != null)
                                ErrAction();
                            string message = PublicMethod.StringBuild("DataTransmission-->IGetRequest Warning!!!\n", www.error);
                            Debug.LogWarning(message);
                        }
                        else
                        {
                            if (SuccessAction != null)
                                SuccessAction();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogWarning(ex);
                    yield break;
                }
            }
        }

        /// <summary>AIDの取得</summary>
        private static string GetAID()
        {
            return "YOUR_APP_ID";
        }

        /// <summary>
        /// Only builds the POST enumerator; the caller must run it as a coroutine before anything
        /// is sent.
        /// </summary>
        public static IEnumerator LogToServer(params PostData[] postdata)
        {
            // Trailing slashes are trimmed and every "sytera" is removed from the base URL
            // before the log path is joined to it.
            var url = PublicMethod.StringBuild(ServerExamination.BaseURL.TrimEnd(new char[] { '/' }).Replace("sytera", string.Empty), Constans.RegistryURL);
            return IPostRequest(url, postdata);
        }

        /// <summary>
        /// Performs the same wait as InstallCheck's: one frame per step until done or until timeout
        /// seconds of scaled Time.time pass, then one extra frame. Each call resets the shared
        /// IsTimeout, so overlapping requests overwrite each other's result.
        /// </summary>
        private static IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
        {
            float requestTime = UnityEngine.Time.time;
            IsTimeout = false;
            while (!www.isDone)
            {
                if(UnityEngine.Time.time - requestTime < timeout)
                    yield return null;
                else
                {
                    IsTimeout = true;
                    break;
                }
            }
            yield return null;
        }
        void RequestWWWFaild()
        {
            IsDone = false;
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine; with auto off the component sends
        /// nothing on its own.
        /// </summary>
        IEnumerator Start()
        {
            if (auto)
            {
                yield return StartCoroutine("DataCreate");
            }
        }

        public static void PlayerDataTransmission()
        {

        }

        public static void PlayerDataTransmissionToForm()
        {

        }

        void _PlayerDataTransmission()
        {
            StartCoroutine("DataCreate");
        }

        void _PlayerDataTransmissionToForm()
        {
            StartCoroutine("DataCreateToFrom");
        }

        public IEnumerator DataCreate()
        {
            // Builds a query-style string from the "hash" PlayerPrefs key, not the key the static
            // requests use, falling back to twelve zeros. For example, hash abc, OS x and version
            // 1 give myHash=abc&os=x&version=1, with values unescaped.
            var data = new System.Text.StringBuilder();
            data.Append("myHash=");
            data.Append(PlayerPrefs.GetString("hash", "000000000000"));
            data.Append("&os=");
            data.Append(Constans.OS);
            data.Append("&version=");
            data.Append(Constans.バージョン);
            Debug.Log(data.ToString());
            var newdata = data.ToString();

            // The activity indicator is stopped after the send whether or not transmission was
            // set; with transmission off it starts and stops in the same frame.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();

            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newdata));
            }

            Handheld.StopActivityIndicator();

            yield return null;
        }

        public IEnumerator DataCreateToFrom()
        {
            // Same data as DataCreate but as separate UTF-8 form fields, and without the version.
            var newform = new WWWForm();
            newform.AddField("myHash", PlayerPrefs.GetString("hash", "000000000000"), System.Text.Encoding.UTF8);
            newform.AddField("os", Constans.OS, System.Text.Encoding.UTF8);

            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();

            if (transmission)
            {
                Debug.Log(member_check_url);
                yield return StartCoroutine(Transmission(newform));
            }

            Handheld.StopActivityIndicator();

            yield return null;
        }

        /// <summary>
        /// The whole string is sent as a single form field named d to member_check_url.
        /// </summary>
        IEnumerator Transmission(string arg_cryptdata)
        {
            Debug.Log("DataTransmission::Transmission");
            var form = new WWWForm();
            form.AddField("d", arg_cryptdata);
            using (WWW www = new WWW(member_check_url, form))
            {
                // Waits for the request with no time limit, unlike the static requests.
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
        }

        IEnumerator Transmission(WWWForm form)
        {
            Debug.Log("DataTransmission::Transmission");
            using (WWW www = new WWW(member_check_url, form))
            {
                // Handling matches the string overload: only success or error is logged, and
                // nothing is reported to callers.
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Debug.Log("成功 : " + www.text);
                }
                else
                {
                    Debug.LogWarning("エラー : " + www.error);
                }
            }
        }
    }
}
