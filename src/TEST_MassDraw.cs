/*
 * Compares standard MeshRenderer drawing with UnitPartRenderer drawing for many copies of the
 * listed models. OnSceneSetUp builds two templates per model, one with stdMat on its MeshRenderers
 * and one whose MeshRenderers are replaced by UnitPartRenderers using instMat. It clones each
 * template count times onto a shared grid and destroys the templates. Each scene update, J toggles
 * which set is active. SceneUpdate needs the lists that OnSceneSetUp creates.
 */
using System.Collections.Generic;

using UnityEngine;
using meldefen;
using meldefen.Regiments.InstancedDrawers;

public class TEST_MassDraw : SceneBehaviour
{
	public int count = 12;

	public List<GameObject> models;

	public Material stdMat;

	public Material instMat;

	List<GameObject> stdRiggedModels;

	List<GameObject> uprRiggedModels;

	public bool showStd = true;

	public bool showInst;

	/// <summary>
	/// Afterwards the flags are opposite; if both start true, both sets show until the first
	/// Toggle.
	/// </summary>
	void Toggle()
	{
		showStd = !showStd;
		showInst = !showStd;
	}

    protected override void SceneUpdate()
    {
    	base.SceneUpdate();

        if (Input.GetKeyDown(KeyCode.J))
        {
        	Toggle();
        }

        // SetActive is called only when the state differs, so unchanged objects are left alone
        // each frame.
        for (int i = 0; i < stdRiggedModels.Count; i++)
        {
        	if (stdRiggedModels[i].activeSelf != showStd)
        	{
        		stdRiggedModels[i].SetActive(showStd);
        	}
        }

        for (int i = 0; i < uprRiggedModels.Count; i++)
        {
        	if (uprRiggedModels[i].activeSelf != showInst)
        	{
        		uprRiggedModels[i].SetActive(showInst);
        	}
        }
    }

    protected override void OnSceneSetUp()
    {
        base.OnSceneSetUp();

        stdRiggedModels = new List<GameObject>();
        uprRiggedModels = new List<GameObject>();

        // Models sit in columns 6 units apart along x, with copies 4 units apart along z; model 2,
        // copy 3 lands at offset (12, 0, 12). Both sets use the same positions, so toggling swaps
        // them in place.
        for (int m = 0; m < models.Count; m++) // model type
        {
        	var model = models[m];
	        var stdTemplate = MakeStdTemplate(model);
	        var uprTemplate = MakeInstTemplate(model);

	        for (int i = 0; i < count; i++) // count
	        {
	            var rigged = WPUtils.Instantiate(stdTemplate, model.transform.parent, false);
	            rigged.transform.position = transform.position + new Vector3(m * 6,	0, i * 4);
	            // Clones start inactive; the first SceneUpdate activates the chosen set.
	            rigged.SetActive(false);
	            stdRiggedModels.Add(rigged);
	        }        	

	        for (int i = 0; i < count; i++) // count
	        {
	            var rigged = WPUtils.Instantiate(uprTemplate, model.transform.parent, false);
	            rigged.transform.position = transform.position + new Vector3(m * 6, 0, i * 4);
	            rigged.SetActive(false);
	            uprRiggedModels.Add(rigged);
	        }    

	        // Templates are destroyed once cloned, so only the clones remain in the scene.
	        DestroyImmediate(stdTemplate);
	        DestroyImmediate(uprTemplate);
        }
    }

    GameObject MakeStdTemplate(GameObject model)
    {
    	var copy = WPUtils.Instantiate(model, model.transform.parent, false);
    	copy.GetComponentsInChildren<MeshRenderer>()
    		.ForEach(mr => mr.sharedMaterial = stdMat);
    	return copy;
    }

    /// <summary>
    /// Every object with a MeshRenderer must also have a MeshFilter, or reading sharedMesh throws.
    /// </summary>
    GameObject MakeInstTemplate(GameObject model)
    {
    	var output = WPUtils.Instantiate(model);

    	var meshRenderers = output.GetComponentsInChildren<MeshRenderer>();
    	foreach (var mr in meshRenderers)
    	{
    		var smrGO = mr.gameObject;
    		var mF = smrGO.GetComponent<MeshFilter>();

    		// The mesh is read from the MeshFilter here, before the filter is destroyed below.
    		var upr = smrGO.AddComponent<UnitPartRenderer>();
    		upr.Init(new UnitDrawPermissions(eUPRLODFlags.N_HIGHQ, true, false), 8, mF.sharedMesh, instMat, 0, false);
    		upr.AddTRS(smrGO.transform);

    		// Removing the MeshFilter and MeshRenderer leaves the UnitPartRenderer as the only
    		// drawer of this part.
    		DestroyImmediate(mF);
    		DestroyImmediate(mr);
    	}
    	return output;
    }
}
