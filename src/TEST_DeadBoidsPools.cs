/*
 * Declares empty Start and Update methods, so the component does no work.
 */
using Regiments.Units;
using meldefen.Regiments.Units;

using UnityEngine;

public class TEST_DeadBoidsPools : MonoBehaviour
{
	void Start()
    {
        
    }

    void Update()
    {
        
    }
}
