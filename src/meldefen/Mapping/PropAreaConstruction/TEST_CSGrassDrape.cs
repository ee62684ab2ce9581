/*
 * Declares an edit-mode scene behaviour that has no fields or methods of its own.
 */
using UnityEngine;
using meldefen.Mapping;
using meldefen;
using meldefen.Mapping.PropAreaConstruction;
using Random = UnityEngine.Random;

namespace meldefen.Mapping.PropAreaConstruction
{
    [ExecuteInEditMode]
    public class TEST_CSGrassDrape : SceneBehaviour
    {   

    }
}
