/*
 * Rigs a helicopter model with a visual rig and then queries the rigged copy for model parts.
 * RigModel must run before TryFind, because TryFind searches processedModel.
 */
using System.Collections.Generic;

using UnityEngine;

using meldefen.Regiments.Units.Rigging;
using meldefen.Regiments.Platoons;

using meldefen.Regiments.Zones;

using meldefen.Mapping;

namespace meldefen.Regiments {
public class TEST_ModelPartFinder : MonoBehaviour {
    public UnitHeloMPSVisualRig visualRig;
    public GameObject model;

    public GameObject processedModel;
    public ModelPartQuery query;
    public List<GameObject> results;

    void RigModel() {
        // Each run throws away the earlier rigged copy first, so only one copy stays under this
        // object. DestroyImmediate also works outside play mode.
        if ( processedModel != null ) DestroyImmediate( processedModel );
        
        // The rigger returns a new object named from "Test". The source model is passed in and is
        // not reparented.
        HeloModelRigger rigger = new HeloModelRigger( visualRig );
        processedModel = rigger.Rig( "Test", model );
        processedModel.transform.SetParent( transform );

    }

    void TryFind() {
        results = ModelPartMarker.FindGOs( processedModel, query );
    }
}
}
