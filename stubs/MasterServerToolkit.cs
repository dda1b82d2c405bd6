// Stand-in for Master Server Toolkit's MstTimer: a wait checked once a frame by the stand-in engine.
using System;
using UnityEngine;

namespace MasterServerToolkit.Networking
{
    public static class MstTimer
    {
        public static void WaitUntil(Func<bool> condition, Action<bool> callback, float timeoutSeconds)
        {
            float end = Time.time + timeoutSeconds;
            Engine.Pending.Add(() =>
            {
                if (condition()) callback(true);
                else if (Time.time >= end) callback(false);
                else return false;
                return true;
            });
        }
    }
}
