/*
 * Load harness for the static MapLoadingController scene events. SpawnSubs creates subCount child
 * objects, each with a Subscriber component. Subscribe adds every subscriber's Handler to six
 * events, Clear removes them again, and Display logs each subscriber's someVal. SpawnSubs must run
 * first, because the other three index subscribers from 0 to subCount - 1, so subCount must not
 * exceed the number spawned. SomeEvent is raised by Call with a random bool, and nothing in this
 * class subscribes to it.
 */
using System;
using System.Collections.Generic;
using meldefen.Regiments.SceneManagement;
using UnityEngine;

namespace meldefen.Regiments
{
    public
    class TEST_Subscribers : MonoBehaviour
    {
        public int subCount = 3000;
        protected List<Subscriber> subscribers;

        public event Action<bool> SomeEvent;

        /// <summary>
        /// Respawns from scratch; destroys the previous Subscriber objects first so repeat calls
        /// don't pile up.
        /// </summary>
        private void
        SpawnSubs() {
            if (subscribers == null) subscribers = new List<Subscriber>();
            // Unity's Destroy takes effect at the end of the frame, so the old objects briefly
            // coexist with the new ones.
            subscribers.ForEach(s => { Destroy(s.gameObject); return; });
            subscribers.Clear();
            for (int i = 0; i < subCount; i++) {
                GameObject subGO = new GameObject($"sub_{i}");
                subGO.transform.SetParent(this.transform);
                Subscriber sub = subGO.AddComponent<Subscriber>();
                subscribers.Add(sub);
            }
        }

        private void
        Subscribe() {
            for (int i = 0; i < subCount; i++) {
                Subscriber sub = subscribers[i];
                // Calling Subscribe twice adds each handler twice, and a single Clear then removes
                // only one copy from each event.
                MapLoadingController.SceneLoading += sub.Handler;
                MapLoadingController.SceneActivated += sub.Handler;
                MapLoadingController.SceneSetUp += sub.Handler;
                MapLoadingController.SceneSetUpOrLater += sub.Handler;
                MapLoadingController.SceneUnloading += sub.Handler;
                MapLoadingController.SceneUnloaded += sub.Handler;
            }
        }

        private void
        Clear() {
            for (int i = 0; i < subCount; i++) {
                Subscriber sub = subscribers[i];
                MapLoadingController.SceneLoading -= sub.Handler;
                MapLoadingController.SceneActivated -= sub.Handler;
                MapLoadingController.SceneSetUp -= sub.Handler;
                MapLoadingController.SceneSetUpOrLater -= sub.Handler;
                MapLoadingController.SceneUnloading -= sub.Handler;
                MapLoadingController.SceneUnloaded -= sub.Handler;
            }
        }

        public void
        Display() {
            for (int i = 0; i < subCount; i++) {
                Debug.Log(subscribers[i].someVal);
            }
        }

        private void
        Call() {
            // With no listeners the null-conditional skips the call. Random.value lies in [0, 1],
            // so true and false are roughly even.
            SomeEvent?.Invoke(UnityEngine.Random.value > 0.5f);
        }
    }
}
