using System;
using System.Collections.Generic;
using System.Linq;
using meldefen.Regiments.SceneManagement;
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Draws the registered batches once a frame. Before drawing it empties every batch and calls the
    /// pre-draw update (PDU) handlers, which refill them. ClearRecords drops every batch and calls the
    /// clear handlers, so their owners register anew; that happens when a map is unloaded. Handler ids are unique among both kinds.
    /// </summary>
    public class DrawManager : MonoBehaviour
    {
        private static DrawManager _active;

        public static DrawManager active => SystemLocator.Get(ref _active);

        /// <summary>
        /// True while a draw manager is up, without making one.
        /// </summary>
        public static bool exists => _active != null;

        /// <summary>
        /// Quality levels drawn now; unit part renderers allowed none of them are skipped.
        /// </summary>
        public eUPRLODFlags drawnLODs = eUPRLODFlags.N_HIGHQ;

        private readonly List<DrawBatch> batches = new List<DrawBatch>();
        private readonly SortedDictionary<int, Action> pduHandlers = new SortedDictionary<int, Action>();
        private readonly SortedDictionary<int, Action> clearHandlers = new SortedDictionary<int, Action>();
        private int lastHandlerId;

        /// <summary>
        /// A batch of the caller's own, with room for count instances; mpb may be null.
        /// </summary>
        public DrawBatch Register(DrawData drawData, MaterialPropertyBlock mpb, int count)
        {
            var batch = new DrawBatch(drawData, mpb, count);
            batches.Add(batch);
            return batch;
        }

        /// <summary>
        /// The batch that all callers drawing the same DrawData fill together.
        /// </summary>
        public DrawBatch GetSharedBatch(DrawData drawData)
        {
            var batch = batches.FirstOrDefault(b => b.isShared && b.drawData.SameAs(drawData));
            if (batch == null)
            {
                batch = Register(drawData, null, 16);
                batch.isShared = true;
            }
            return batch;
        }

        public void Unregister(DrawBatch batch)
        {
            if (batches.Remove(batch)) batch.Release();
        }

        public void RegisterPDU(Action handler, out int id) => pduHandlers.Add(id = ++lastHandlerId, handler);

        public void UnregisterPDU(int id) => pduHandlers.Remove(id);

        public void RegisterClear(Action handler, out int id) => clearHandlers.Add(id = ++lastHandlerId, handler);

        public void UnregisterClear(int id) => clearHandlers.Remove(id);

        private void ClearRecords()
        {
            foreach (var batch in batches) batch.Release();
            batches.Clear();
            // Handlers may unregister themselves while called.
            foreach (var handler in clearHandlers.Values.ToArray()) handler();
        }

        private void OnEnable()
        {
            MapLoadingController.SceneUnloading += ClearRecords;
        }

        private void OnDisable()
        {
            MapLoadingController.SceneUnloading -= ClearRecords;
        }

        private void LateUpdate()
        {
            foreach (var batch in batches) batch.count = 0;
            foreach (var handler in pduHandlers.Values.ToArray()) handler();
            foreach (var batch in batches) batch.Draw();
        }

        private void OnDestroy()
        {
            foreach (var batch in batches) batch.Release();
            batches.Clear();
        }
    }
}
