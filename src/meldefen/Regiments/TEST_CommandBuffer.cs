/*
 * Subscribes to the global camera pre-cull event while enabled, and ignores callbacks that come
 * before scene setup or from other cameras. A GPU culler supplies the args buffer. A helper builds
 * transform matrices for a 100-unit grid 10 units above this object.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Regiments.Platoons;
using UnityEngine;
using UnityEngine.Rendering;
using Random = UnityEngine.Random;
using meldefen.Regiments.InstancedDrawers;
using Unity.Mathematics;
using System;

namespace meldefen.Regiments
{
    public class TEST_CommandBuffer : SceneBehaviour
    {
        public Mesh mesh;
        public Material material;

        private readonly int propID = Shader.PropertyToID("_MeshProperties");
        private Camera cam;
        private GPUCuller culler;
        private ComputeBuffer argsBuffer => culler.argsBuffer;
        private MaterialPropertyBlock mpb;
        /// <summary>
        /// 64 bytes, sixteen 4-byte floats, the size of one 4x4 matrix.
        /// </summary>
        public const int Stride = 16 * 4;

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps the static event from calling
            // this component while it is disabled.
            Camera.onPreCull += CameraPreCullHandler;
        }

        private void OnDisable()
        {
            Camera.onPreCull -= CameraPreCullHandler;
        }

        private void CameraPreCullHandler(Camera camera)
        {
            // Pre-cull callbacks that arrive before scene setup are ignored.
            if (!_isSetUpDone)
            {
                return;
            }

            if (camera != cam)
            {
                return;
            }
        }

        private List<Matrix4x4> GetTRSes()
        {
            // The grid spans 100 units in 10-unit steps. Each node becomes a TRS matrix with no
            // rotation and a uniform scale of 2.
            return new RegularGrid(transform.position + Vector3.up * 10f, 100f, 10f, 10f)
                .GetNodesFlat().Select(p => Matrix4x4.TRS(p, Quaternion.identity, Vector3.one * 2f))
                .ToList();
        }
    }
}
