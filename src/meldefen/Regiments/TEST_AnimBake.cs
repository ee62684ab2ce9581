/*
 * Logs the assigned avatar when Test is called. A nested record pairs one humanoid bone from an
 * avatar's description with the skeleton bone of the same name.
 */
using UnityEngine;
using System.Linq;

namespace meldefen.Regiments
{
    public class TEST_AnimBake : MonoBehaviour
    {
        private class BoneRecord
        {
            public HumanBone humBone;
            public SkeletonBone skelBone;

            public BoneRecord(Avatar avatar, int index)
            {
                humBone = avatar.humanDescription.human[index];
                // First throws if no skeleton bone name matches the humanoid bone name exactly
                // under ordinal comparison.
                skelBone = avatar.humanDescription.skeleton.First(
                    sb => sb.name.Equals(humBone.boneName, System.StringComparison.Ordinal));
            }
        }

        public GameObject sourceObject;
        public Avatar avatar;
        private Vector3 GetBonePosition;

        public void Test()
        {
            Debug.Log(avatar);
        }
    }
}
