using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Draws the registered instanced batches once a frame. Before drawing it empties every batch and calls
    /// the pre-draw update (PDU) handlers, which refill them. ClearRecords drops every batch and tells the
    /// clear handlers, so their owners register anew.
    /// </summary>
    public class DrawManager : MonoBehaviour
    {
        private static DrawManager _active;

        public static DrawManager active
        {
            get
            {
                if (_active == null)
                {
                    _active = FindObjectOfType<DrawManager>();
                    if (_active == null)
                    {
                        _active = new GameObject("DrawManager").AddComponent<DrawManager>();
                    }
                }
                return _active;
            }
        }

        /// <summary>
        /// True while a draw manager is up, without creating one.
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

        public int batchCount => batches.Count;

        /// <summary>
        /// A new batch of its own for the caller, with room for count instances.
        /// </summary>
        public DrawBatch Register(DrawData drawData, MaterialPropertyBlock mpb, int count)
        {
            var batch = new DrawBatch(drawData, mpb, count);
            batches.Add(batch);
            return batch;
        }

        /// <summary>
        /// The batch that every caller drawing the same DrawData fills together.
        /// </summary>
        public DrawBatch GetSharedBatch(DrawData drawData)
        {
            return batches.FirstOrDefault(b => b.isShared && b.drawData.SameAs(drawData))
                ?? Register(drawData, null, 16).MarkShared();
        }

        public void Unregister(DrawBatch batch)
        {
            if (batches.Remove(batch)) batch.Release();
        }

        /// <summary>
        /// Adds a pre-draw update handler; id is what UnregisterPDU takes.
        /// </summary>
        public void RegisterPDU(Action handler, out int id)
        {
            id = ++lastHandlerId;
            pduHandlers.Add(id, handler);
        }

        public void UnregisterPDU(int id)
        {
            pduHandlers.Remove(id);
        }

        /// <summary>
        /// Adds a handler called when the records are cleared; id is what UnregisterClear takes.
        /// </summary>
        public void RegisterClear(Action handler, out int id)
        {
            id = ++lastHandlerId;
            clearHandlers.Add(id, handler);
        }

        public void UnregisterClear(int id)
        {
            clearHandlers.Remove(id);
        }

        /// <summary>
        /// Drops every batch, then calls the clear handlers.
        /// </summary>
        public void ClearRecords()
        {
            foreach (var batch in batches) batch.Release();
            batches.Clear();
            foreach (var handler in clearHandlers.Values.ToArray()) handler();
        }

        private void LateUpdate()
        {
            foreach (var batch in batches) batch.count = 0;
            // Handlers may register or unregister while being called.
            foreach (var handler in pduHandlers.Values.ToArray()) handler();
            foreach (var batch in batches.ToArray()) batch.Draw();
        }

        private void OnDestroy()
        {
            foreach (var batch in batches) batch.Release();
            batches.Clear();
            if (_active == this) _active = null;
        }
    }
}
