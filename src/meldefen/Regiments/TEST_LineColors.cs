/*
 * Applies one colour with an adjustable alpha to both ends of a trail renderer every frame.
 * ExecuteInEditMode makes this run in the editor too.
 */
using System;
using UnityEngine;

namespace meldefen.Regiments
{
    [ExecuteInEditMode]
    public class TEST_LineColors : MonoBehaviour {
        public TrailRenderer lineR;
        public Color colors;
        [Range(0,1)]
        public float alpha;

        void Update() {
            lineR.startColor = colors._SwitchAlpha( alpha );
            lineR.endColor = colors._SwitchAlpha( alpha );
        }
    }
}
