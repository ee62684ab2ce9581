/*
 * Component that only holds a GameObject reference set in the Inspector.
 */
using UnityEngine;

public class TEST_AssetPathFolder : MonoBehaviour
{
	public GameObject prefab;
}
