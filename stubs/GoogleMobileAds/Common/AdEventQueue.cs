// Stand-in part of the ad SDK: runs the ad events on the game's frames, each on a later frame than
// the call that queued it, one event a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal class AdEventQueue : MonoBehaviour
    {
        private static AdEventQueue instance;
        private readonly Queue<KeyValuePair<int, Action>> events = new Queue<KeyValuePair<int, Action>>();

        public static void Enqueue(Action action)
        {
            if (!instance)
            {
                instance = new GameObject("Ad Events").AddComponent<AdEventQueue>();
            }
            instance.events.Enqueue(new KeyValuePair<int, Action>(EngineLoop.frameCount, action));
        }

        private void Update()
        {
            if (events.Count > 0 && events.Peek().Key < EngineLoop.frameCount)
            {
                events.Dequeue().Value();
            }
        }
    }
}
