using System;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Draws one part of a unit model through the draw manager instead of a MeshRenderer: each frame,
    /// while enabled, it adds the matrices of its transforms to the batch shared by every renderer
    /// of the same mesh and material.
    /// </summary>
    public class UnitPartRenderer : MonoBehaviour
    {
        public UnitDrawPermissions permissions;
        public DrawData drawData;
        /// <summary>
        /// When static, the matrices are read once and kept; otherwise they follow the transforms.
        /// </summary>
        public bool isStatic;
        public List<Transform> trses = new List<Transform>();

        [NonSerialized] private Matrix4x4[] staticTRSes;
        [NonSerialized] private bool isRegistered;
        [NonSerialized] private int pduId;

        public bool isInitialized => drawData != null && drawData.mesh != null;

        /// <param name="capacity">Transforms expected, to size the list.</param>
        public void Init(UnitDrawPermissions permissions, int capacity, Mesh mesh, Material material, int subMeshIndex, bool isStatic)
        {
            this.permissions = permissions;
            this.isStatic = isStatic;
            drawData = new DrawData
            {
                mesh = mesh,
                material = material,
                subMeshIndex = subMeshIndex,
                castShadows = permissions.drawShadows
            };
            trses = new List<Transform>(capacity);
            staticTRSes = null;
            SetRegistered(enabled && gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Adds a transform whose matrix is drawn with this part's mesh.
        /// </summary>
        public void AddTRS(Transform tr)
        {
            trses.Add(tr);
            staticTRSes = null;
        }

        private void OnEnable()
        {
            SetRegistered(true);
        }

        private void OnDisable()
        {
            SetRegistered(false);
        }

        /// <summary>
        /// Registers the pre-draw handler while enabled in play mode, unregisters otherwise.
        /// </summary>
        private void SetRegistered(bool isEnabled)
        {
            bool shouldRegister = isEnabled && isInitialized && Application.isPlaying;
            if (shouldRegister == isRegistered) return;
            if (!shouldRegister && !DrawManager.exists)
            {
                isRegistered = false;
                return;
            }

            if (shouldRegister) DrawManager.active.RegisterPDU(PreDrawUpdateHandler, out pduId);
            else DrawManager.active.UnregisterPDU(pduId);
            isRegistered = shouldRegister;
        }

        private void PreDrawUpdateHandler()
        {
            var manager = DrawManager.active;
            if (!permissions.Allows(manager.drawnLODs)) return;

            var batch = manager.GetSharedBatch(drawData);
            if (isStatic)
            {
                staticTRSes ??= trses.ConvertAll(tr => tr.localToWorldMatrix).ToArray();
                foreach (var trs in staticTRSes) batch.Add(trs);
                return;
            }
            foreach (var tr in trses)
            {
                if (tr != null) batch.Add(tr.localToWorldMatrix);
            }
        }
    }
}
