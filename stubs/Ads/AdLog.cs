// Shared by the ad SDK stand-ins: one printed line per load or show, and callbacks run on the next frame.
using System;
using UnityEngine;

namespace AdStandIn
{
    internal static class AdLog
    {
        /// <summary>Prints "[ad] &lt;network&gt; &lt;what&gt; &lt;id&gt;".</summary>
        public static void Print(string network, string what, string id) { Console.WriteLine("[ad] " + network + " " + what + " " + id); }

        /// <summary>Runs the SDK's callback as a later frame would.</summary>
        public static void NextFrame(Action action) { Engine.Later(Time.step / 2, action); }
    }
}
