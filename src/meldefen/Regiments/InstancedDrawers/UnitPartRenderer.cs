using System;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.InstancedDrawers
{
    /// <summary>
    /// Draws one part of a unit model through the draw manager instead of a MeshRenderer: each frame,
    /// while enabled in play mode, it adds the matrices of its transforms to the batch shared by every
    /// renderer of the same mesh and material.
    /// </summary>
    public class UnitPartRenderer : MonoBehaviour
    {
        public UnitDrawPermissions permissions;
        public DrawData drawData;
        /// <summary>
        /// Static parts have their matrices read once; the others follow their transforms.
        /// </summary>
        public bool isStatic;
        public List<Transform> trses = new List<Transform>();

        [NonSerialized] private Matrix4x4[] staticTRSes;
        [NonSerialized] private bool isRegistered;
        [NonSerialized] private int pduId;

        /// <param name="capacity">Transforms expected.</param>
        public void Init(UnitDrawPermissions permissions, int capacity, Mesh mesh, Material material, int subMeshIndex, bool isStatic)
        {
            this.permissions = permissions;
            this.isStatic = isStatic;
            drawData = new DrawData { mesh = mesh, material = material, subMeshIndex = subMeshIndex, castShadows = permissions.drawShadows };
            trses = new List<Transform>(capacity);
            staticTRSes = null;
            SetRegistered(enabled && gameObject.activeInHierarchy);
        }

        public void AddTRS(Transform tr)
        {
            trses.Add(tr);
            staticTRSes = null;
        }

        private void OnEnable() => SetRegistered(true);

        private void OnDisable() => SetRegistered(false);

        private void SetRegistered(bool isEnabled)
        {
            bool register = isEnabled && drawData != null && drawData.mesh != null && Application.isPlaying;
            if (register == isRegistered) return;
            isRegistered = register;
            if (register) DrawManager.active.RegisterPDU(PreDrawUpdateHandler, out pduId);
            else if (DrawManager.exists) DrawManager.active.UnregisterPDU(pduId);
        }

        private void PreDrawUpdateHandler()
        {
            if (!permissions.Allows(DrawManager.active.drawnLODs)) return;

            var batch = DrawManager.active.GetSharedBatch(drawData);
            if (isStatic) staticTRSes ??= trses.ConvertAll(tr => tr.localToWorldMatrix).ToArray();
            if (staticTRSes != null)
            {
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
