/*
 * Emit only records a puff and its start time. The pre-draw callback registered with DrawManager
 * drops expired puffs, registers the batch on first need and adds one TRS matrix per live puff.
 * The clear callback drops the batch so the next update registers a fresh one, and OnDisable
 * unregisters both callbacks and any batch.
 */
using System.Collections.Generic;
using meldefen.Regiments.InstancedDrawers;
using UnityEngine;

namespace meldefen.Regiments.GFX
{
    /// <summary>
    /// One emitter serving many spots: each Emit starts a puff there; the live puffs are drawn in one
    /// instanced batch, each growing to twice its size over its lifetime.
    /// </summary>
    public class BatchedParticleEmitter : MonoBehaviour
    {
        public Mesh mesh;
        public Material material;
        public float lifetime = 2f;
        public float startSize = 1f;

        private readonly List<(Vector3 pos, Quaternion rot, float scale, float startTime)> puffs = new List<(Vector3, Quaternion, float, float)>();
        private DrawBatch batch;
        private int pduId;
        private int clearId;

        /// <param name="scale">Multiplies the puff's size.</param>
        public void Emit(Vector3 position, Quaternion rotation, float scale)
        {
            puffs.Add((position, rotation, scale, Time.time));
        }

        private void OnEnable()
        {
            if (!Application.isPlaying) return;
            DrawManager.active.RegisterPDU(PreDrawUpdateHandler, out pduId);
            DrawManager.active.RegisterClear(() => batch = null, out clearId);
        }

        private void OnDisable()
        {
            if (!DrawManager.exists) return;
            DrawManager.active.UnregisterPDU(pduId);
            DrawManager.active.UnregisterClear(clearId);
            if (batch != null) DrawManager.active.Unregister(batch);
            batch = null;
        }

        private void PreDrawUpdateHandler()
        {
            // A puff as old as lifetime or older is removed, so with lifetime 0 no puff is ever
            // drawn.
            puffs.RemoveAll(p => Time.time - p.startTime >= lifetime);
            if (puffs.Count == 0) return;

            batch ??= DrawManager.active.Register(new DrawData { mesh = mesh, material = material }, null, puffs.Count);
            foreach (var p in puffs)
            {
                // Size grows linearly from startSize×scale to twice that: with startSize 1, scale
                // 2, lifetime 2 and age 1 s, the size is 1×2×1.5 = 3.
                float size = startSize * p.scale * (1f + (Time.time - p.startTime) / lifetime);
                batch.Add(Matrix4x4.TRS(p.pos, p.rot, Vector3.one * size));
            }
        }
    }
}
