using System.Collections.Generic;
using meldefen.Regiments.InstancedDrawers;
using UnityEngine;

namespace meldefen.Regiments.GFX
{
    /// <summary>
    /// One emitter serving many spots: each Emit starts a puff at the given place, and every live puff
    /// is drawn in one instanced batch, growing to twice its size over its lifetime.
    /// </summary>
    public class BatchedParticleEmitter : MonoBehaviour
    {
        public Mesh mesh;
        public Material material;
        public float lifetime = 2f;
        public float startSize = 1f;

        private struct Puff
        {
            public Vector3 position;
            public Quaternion rotation;
            public float scale;
            public float startTime;
        }

        private readonly List<Puff> puffs = new List<Puff>();
        private DrawBatch batch;
        private int pduId;
        private int clearId;

        public int liveCount => puffs.Count;

        /// <summary>
        /// Starts a puff at position, turned by rotation, its size multiplied by scale.
        /// </summary>
        public void Emit(Vector3 position, Quaternion rotation, float scale)
        {
            puffs.Add(new Puff { position = position, rotation = rotation, scale = scale, startTime = Time.time });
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
            puffs.RemoveAll(p => Time.time - p.startTime >= lifetime);
            if (puffs.Count == 0) return;

            batch ??= DrawManager.active.Register(new DrawData { mesh = mesh, material = material }, null, puffs.Count);
            foreach (var p in puffs)
            {
                float age = (Time.time - p.startTime) / lifetime;
                batch.Add(Matrix4x4.TRS(p.position, p.rotation, Vector3.one * (startSize * p.scale * (1f + age))));
            }
        }
    }
}
