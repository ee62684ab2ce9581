/*
 * Empty component that carries the ExecuteInEditMode attribute.
 */
using UnityEngine;
using meldefen;

[ExecuteInEditMode]
public class TEST_Lead : MonoBehaviour
{

}
