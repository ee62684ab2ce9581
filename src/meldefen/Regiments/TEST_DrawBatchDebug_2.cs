/*
 * Looks up the UnitPartRenderer on this object at scene setup, replacing any inspector value. Each
 * scene update returns early while none is found. GetString formats a matrix's X position to one
 * decimal.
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
    public class TEST_DrawBatchDebug_2 : SceneBehaviour
    {
        public UnitPartRenderer upr;

        protected override void OnSceneSetUp()
        {
            base.OnSceneSetUp();

            GrabUPR();
        }

        private void GrabUPR()
        {
            upr = GetComponent<UnitPartRenderer>();
        }

        protected override void SceneUpdate()
        {
            if (upr == null)
            {
                return;
            }
        }

        private string GetString(Matrix4x4 trs)
        {
            Vector3 pos = trs._T();
            Quaternion rot = trs._R();

            string ps = pos.x.ToString("##0.0");

            return ps;
        }
    }
}
