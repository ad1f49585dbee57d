// Shared by the ad SDK stand-ins: one printed line per load or show, and callbacks run on the next frame.
using System;
using UnityEngine;

namespace AdStandIn
{
    internal static class AdLog
    {
        /// <summary>Prints "[ad] &lt;network&gt; &lt;what&gt; &lt;id&gt;"; a full-screen show of a network named in GAME_AD_FAIL throws, as its SDK's failed show does.</summary>
        public static void Print(string network, string what, string id)
        {
            var fail = (Environment.GetEnvironmentVariable("GAME_AD_FAIL") ?? "").Split(',');
            if (what.StartsWith("show") && !what.EndsWith("banner") && Array.IndexOf(fail, network) >= 0)
            {
                Console.WriteLine("[ad] " + network + " " + what + " failed " + id);
                throw new InvalidOperationException(network + " could not show " + id);
            }
            Console.WriteLine("[ad] " + network + " " + what + " " + id);
        }

        /// <summary>Runs the SDK's callback as a later frame would.</summary>
        public static void NextFrame(Action action) { Engine.Later(Time.step / 2, action); }
    }
}
