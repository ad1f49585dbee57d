// Stand-in for Unity's device services (Handheld, SystemInfo): they print what they are asked.
using System;

namespace UnityEngine
{
    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Console.WriteLine("Handheld.SetActivityIndicatorStyle " + style); }
        public static void StartActivityIndicator() { Console.WriteLine("Handheld.StartActivityIndicator"); }
        public static void StopActivityIndicator() { Console.WriteLine("Handheld.StopActivityIndicator"); }
        public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
    }
}
