using UnityEngine;

namespace meldefen.Regiments.Platoons.Dismounts
{
    public class TEST_SoldierAnim : MonoBehaviour
    {
        private Animator animator;

        private int animHash_Idle;
        private int animHash_Moving;
        private AnimatorControllerParameter forward;
        private AnimatorControllerParameter right;
        private float forwardVal;
        private float rightVal;


        private void Start() {
            animator = GetComponent<Animator>();

            // The hashes cover the full state path including the layer name, so they match
            // fullPathHash rather than shortNameHash in the gizmo readout. Despite the field
            // names, Idle holds Crouch and Moving holds Stand.
            animHash_Idle = Animator.StringToHash("Base.Crouch");
            animHash_Moving = Animator.StringToHash("Base.Stand");

            // Parameters are taken by index, so the controller's parameter order decides which one
            // the up/down keys and the left/right keys drive.
            forward = animator.GetParameter(0);
            right = animator.GetParameter(1);
        }

        private void
        Update() {
            // With else-if, U wins when both keys go down in the same frame.
            if (Input.GetKeyDown(KeyCode.U)) {
                animator.Play(animHash_Idle);
            }
            else if (Input.GetKeyDown(KeyCode.I)) {
                animator.Play(animHash_Moving);
            }

            // Opposite keys held together cancel out. Holding one key for 0.5 seconds moves its
            // value by 0.5.
            if (Input.GetKey(KeyCode.LeftArrow))  rightVal   -= Time.deltaTime;
            if (Input.GetKey(KeyCode.RightArrow)) rightVal   += Time.deltaTime;
            if (Input.GetKey(KeyCode.UpArrow))    forwardVal += Time.deltaTime;
            if (Input.GetKey(KeyCode.DownArrow))  forwardVal -= Time.deltaTime;

            // Clamping after accumulation stops overshoot from building up. After holding Up for
            // three seconds the value is 1, and pressing Down lowers it at once.
            forwardVal = Mathf.Clamp(forwardVal, -1f, 1f);
            rightVal   = Mathf.Clamp(rightVal, -1f, 1f);

            animator.SetFloat(forward.nameHash, forwardVal);
            animator.SetFloat(right.nameHash, rightVal);
        }

        private void
        OnDrawGizmos() {
            // Gizmos can draw in edit mode before Start has assigned the animator.
            if (animator == null) return;

            var info = animator.GetCurrentAnimatorStateInfo(0);

            // Every label uses the same anchor 10 units above the object. Only the last argument
            // changes, from 64 down to 10, so the lines appear stacked.
            GizmoText.DrawText($"Forward: {forwardVal.ToString("0.0")}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 64);

            GizmoText.DrawText($"Right: {rightVal.ToString("0.0")}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 52);

            GizmoText.DrawText($"FullPath Hash: {info.fullPathHash.ToString()}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 40);

            GizmoText.DrawText($"Short Hash: {info.shortNameHash.ToString()}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 30);

            GizmoText.DrawText($"Idle Hash: {animHash_Idle.ToString()}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 20);

            GizmoText.DrawText($"Move Hash: {animHash_Moving.ToString()}",
                               this.transform.position + Vector3.up * 10,
                               Color.green,
                               10, 10);
        }
    }
}
