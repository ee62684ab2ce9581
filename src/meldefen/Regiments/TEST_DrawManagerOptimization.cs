/*
 * Creates a grid of empty game objects, 200 by 250 by default, and keeps a draw-manager batch
 * sized to it. On enable, if the draw data has a mesh and material, it registers pre-draw and
 * clear handlers in play mode and builds the grid and a transform access array; on disable it
 * undoes both. Before each draw, the handler makes sure a batch exists, refills the access array
 * with every grid transform, and passes the grid size to the batch.
 */
using UnityEngine;
using meldefen.Regiments.InstancedDrawers;
using UnityEngine.Jobs;
using Unity.Jobs;
using Unity.Collections;
using rnd = UnityEngine.Random;
using Unity.Mathematics;
using Unity.Burst;
using Buffer = UnityEngine.ComputeBuffer;
using meldefen;
using System;

namespace meldefen.Regiments
{
    public class TEST_DrawManagerOptimization : SceneBehaviour
    {
        public DrawData drawData;
        [NonSerialized] public DrawBatch drawBatch;
        public int xCount = 200;
        public int zCount = 250;

        private Transform[] transforms;
        private TransformAccessArray transformAccArr;
        private JobHandle jobHandlePool;

        public bool outputFakeMatrices;
        protected bool isEnabled;
        protected bool hasDrawBatch;
        protected int FAId_1;
        protected int FAId_2;
        protected Matrix4x4 ident;

        protected bool isDrawDataReady => NullChecks.isNotNull(drawData) && NullChecks.isNotNull(drawData.mesh) && NullChecks.isNotNull(drawData.material);
        public override bool IS_UPDATE_RECEIVER => false;

        protected virtual void OnEnable()
        {
            isEnabled = true;

            if (!isDrawDataReady)
            {
                return;
            }

            // Handlers are registered only in play mode, and OnDisable unregisters only in play
            // mode to match.
            if (Application.isPlaying)
            {
                // The out IDs are kept so that OnDisable can unregister exactly these handlers.
                DrawManager.active.RegisterPDU(PreDrawUpdateHandler, out FAId_1);
                DrawManager.active.RegisterClear(RecordsClearedHandler, out FAId_2);
            }

            ident = Matrix4x4.identity;

            transforms = new Transform[xCount * zCount];
            // Created with capacity for the whole grid; it is filled in the pre-draw handler.
            transformAccArr = new TransformAccessArray(xCount * zCount);

            for (int ii = 0; ii < xCount; ii++)
            {
                for (int kk = 0; kk < zCount; kk++)
                {
                    GameObject go = new GameObject($"X{ii} Z{kk}");
                    // Objects sit 2 units apart from -500 on X and Z at height 5. With 200 by 250,
                    // the last one is at X = -102 and Z = -2.
                    go.transform.position = new Vector3(-500f + ii * 2f, 5f, -500f + kk * 2f);
                    // Rows of constant Z are stored contiguously; ii 3 and kk 2 with xCount 200
                    // gives index 403.
                    transforms[ii + kk * xCount] = go.transform;
                }
            }
        }

        protected virtual void OnDisable()
        {
            isEnabled = false;
            // In OnEnable nothing is created or registered unless draw data was ready.
            if (!transformAccArr.isCreated) return;
            transformAccArr.Dispose();
            // The next OnEnable makes the grid anew.
            foreach (var tr in transforms) Destroy(tr.gameObject);

            if (Application.isPlaying)
            {
                // Uses the IDs saved in OnEnable.
                DrawManager.active.UnregisterPDU(FAId_1);
                DrawManager.active.UnregisterClear(FAId_2);
            }
        }

        protected virtual void RecordsClearedHandler()
        {
            // Once records are cleared the batch is gone; the next pre-draw registers a new one.
            // The handler stays registered for later clears.
            drawBatch = null;
            hasDrawBatch = false;
        }

        protected virtual void PreDrawUpdateHandler()
        {
            if (!hasDrawBatch)
            {
                RegisterDrawData();
            }

            // Removing from the end with swap-back empties the array without shifting elements, so
            // it can be refilled in grid order.
            for (int ii = transformAccArr.length - 1; ii >= 0; ii--)
            {
                transformAccArr.RemoveAtSwapBack(ii);
            }

            for (int ii = 0; ii < transforms.Length; ii++)
            {
                // After refilling, index i of the access array holds transforms[i].
                transformAccArr.Add(transforms[ii]);
            }

            drawBatch.EnsureSize(transforms.Length);
        }

        protected void RegisterDrawData()
        {
            // Registers with a null second argument and room for every grid transform. The flag
            // set next stops the pre-draw handler from registering again until a clear.
            drawBatch = DrawManager.active.Register(drawData, null, transforms.Length);
            hasDrawBatch = true;
        }

        /// <summary>
        /// Burst-compiled job that copies each transform's local-to-world matrix into TRSes at that
        /// transform's index in the access array.
        /// </summary>
        [BurstCompile]
        private struct CopyTRSJob : IJobParallelForTransform
        {
            public NativeArray<Matrix4x4> TRSes;
            public int count;

            public CopyTRSJob(NativeArray<Matrix4x4> TRSes)
            {
                this.TRSes = TRSes;
                this.count = 0;
            }

            public void Execute(int ii, TransformAccess tf)
            {
                TRSes[ii] = tf.localToWorldMatrix;
                count++;
            }
        }
    }
}
