/*
 * Posts an app id, the OS and a persistent unique id to a server, waiting at most five seconds for
 * the reply. IEexecution hands back the check coroutine for a caller to run, and the check itself
 * starts the timeout wait on the hidden instance. The unique id is stored in PlayerPrefs under the
 * key that DataTransmission reads as its hash. IsDone becomes true only after a reply without
 * error.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Creates its own GameObject on first use of the type, kept across scene loads, and that object
/// runs the check coroutine.
/// </summary>
public class InstallCheck : MonoBehaviour
{
    private static readonly InstallCheck instance;
    public static bool IsDone { get; private set; }
    public static bool IsTimeout { get; private set; }

    static InstallCheck()
    {
        GameObject obj = new GameObject("InstallCheck");
        DontDestroyOnLoad(obj);
        instance = obj.AddComponent<InstallCheck>();
    }

    public static IEnumerator IEexecution()
    {
        return instance.ICheck();
    }

    /// <summary>
    /// Joins the string forms of all arguments in order; it builds the random seed and the
    /// "sm"-prefixed id.
    /// </summary>
    private string StringBuilder(params object[] value)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < value.Length; i++)
        {
            sb.Append(value[i]);   
        }
        return sb.ToString();
    }

    private string CookieCreate()
    {
        // The id is generated once; later calls, and later runs, return the stored PlayerPrefs
        // value.
        if (!PlayerPrefs.HasKey("クッキー"))
        {
            string timestamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            byte[] salt = new byte[16];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            // The seed mixes three Unity random numbers in 100..200, 300..400 and 500..600, the
            // local time to the second and 16 cryptographic random bytes as hyphenated hex pairs.
            string seed = StringBuilder(UnityEngine.Random.Range(100, 201), UnityEngine.Random.Range(300, 401), UnityEngine.Random.Range(500, 601), timestamp, BitConverter.ToString(salt));
            byte[] bytes = Encoding.UTF8.GetBytes(seed);
            SHA256 md = SHA256.Create();
            byte[] digest = md.ComputeHash(bytes);
            md.Clear();
            // This yields the lower-case hex of the 32-byte digest, 64 characters. The id takes 20
            // of them starting at index 1, adds the "sm" prefix and is then passed to
            // Crypt.Encrypt.
            string input = BitConverter.ToString(digest).ToLower().Replace("-", string.Empty);
            string cookie = Crypt.Encrypt(StringBuilder("sm", input.Substring(1, 20)));
            PlayerPrefs.SetString("クッキー", cookie);
        }
        return PlayerPrefs.GetString("クッキー");
    }

    private IEnumerator ICheck()
    {
        string url = PublicMethod.StringBuild("https://game-server.example/api/escape/installcheck.php");
        WWWForm form = new WWWForm();
        form.AddField("aid", "YOUR_APP_ID");
        form.AddField("os", Constans.OS);
        form.AddField("unique_id", CookieCreate());
        using (WWW www = new WWW(url, form))
        {
            IEnumerator timeout = ResponceCheckForTimeOutWWW(www, 5f);
            yield return StartCoroutine(timeout);
            try
            {
                if (!IsTimeout)
                {
                    if (string.IsNullOrEmpty(www.error))
                    {
                        IsDone = true;
                    }
                    else
                    {
                        RequestWWWFaild();
                        string message = PublicMethod.StringBuild("InstallCheck--->エラーが発生しました。\n", www.error);
                        Debug.LogWarning(message);
                    }
                }
                else
                {
                    RequestWWWFaild();
                    string message = PublicMethod.StringBuild("InstallCheck--->通信がタイムアウトしました\n", www.error);
                    Debug.LogWarning(message);
                }
            }
            catch (Exception exception)
            {
                RequestWWWFaild();
                string message = PublicMethod.StringBuild("InstallCheck--->サーバーと通信できません、ファイルの確認をして下さい。\n", exception.Message);
                Debug.LogWarning(message);
            }
        }
    }

    /// <summary>
    /// Waits frame by frame until the request finishes or timeout seconds of Time.time pass.
    /// Time.time is scaled, so a zero time scale keeps the limit from expiring. On timeout it sets
    /// IsTimeout and stops waiting, then yields one more frame either way.
    /// </summary>
    private IEnumerator ResponceCheckForTimeOutWWW(WWW www, float timeout)
    {
        float requestTime = Time.time;
        IsTimeout = false;
        while (!www.isDone)
        {
            if ((Time.time - requestTime) < timeout)
            {
                yield return null;
            }
            else
            {
                IsTimeout = true;
                break;
            }
        }
        yield return null;
    }

    private void RequestWWWFaild()
    {
        IsDone = false;
    }
}
