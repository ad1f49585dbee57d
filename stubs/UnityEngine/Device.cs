// Stand-in for Unity's device services (Handheld, SystemInfo): they print what they are asked.
using System;

namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "stand-in device"; } }
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Console.WriteLine("Handheld.SetActivityIndicatorStyle " + style); }
        public static void StartActivityIndicator() { Console.WriteLine("Handheld.StartActivityIndicator"); }
        public static void StopActivityIndicator() { Console.WriteLine("Handheld.StopActivityIndicator"); }
    }
}

namespace UnityEngine
{
    /// <summary>Java classes do not exist here: each call prints and returns the default value, but for the
    /// phone's dpi (GAME_DPI) and the goodAD plug-in's show, which answers by messages to the game's receiver object.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaObject : System.IDisposable
    {
        readonly string name;
        public AndroidJavaObject(string className, params object[] args) { name = className; }
        public void CallStatic(string method, params object[] args)
        {
            System.Console.WriteLine("AndroidJavaClass " + name + "." + method + "(" + string.Join(", ", args) + ")");
            if (method != "showGoodAdWithSimpleCallBack") return;
            var receiver = GameObject.Find("GooadAdInste");
            if (receiver == null) return;
            receiver.SendMessage("PlayGoodAdMovie", SendMessageOptions.DontRequireReceiver);
            AdStandIn.AdLog.NextFrame(() =>
            {
                if (!receiver) return;
                receiver.SendMessage("EndedGoodAdMovie", SendMessageOptions.DontRequireReceiver);
                receiver.SendMessage("CloseReceiver", SendMessageOptions.DontRequireReceiver);
            });
        }
        public T CallStatic<T>(string method, params object[] args)
        {
            CallStatic(method, args);
            var dpi = System.Environment.GetEnvironmentVariable("GAME_DPI");
            return method == "GetDPI" && !string.IsNullOrEmpty(dpi) ? (T)(object)int.Parse(dpi) : default(T);
        }
        public void Dispose() { }
    }
}
