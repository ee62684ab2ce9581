/*
 * Slides the object forward at moveSpeed units per second while the animator is held at forward 1
 * and sideways 0. Up and Down change moveSpeed by 0.1 for each second held. J, or moving farther
 * than resetDist from the start position on the XZ plane, snaps the object back to where it began.
 */
using UnityEngine;

namespace meldefen.Regiments.Platoons.Dismounts
{
    public class TEST_SoldierAnimSpeed : MonoBehaviour
    {
        public float moveSpeed = 1.7f;
        public float resetDist = 50f;
        private Animator animator;

        private int animHash_Idle;
        private int animHash_Moving;
        private AnimatorControllerParameter forward;
        private AnimatorControllerParameter right;
        private float forwardVal;
        private float rightVal;
        private Vector3 initPos;

        private void Start() {
            animator = GetComponent<Animator>();

            animHash_Idle = Animator.StringToHash("Base.Crouch");
            animHash_Moving = Animator.StringToHash("Base.Stand");

            forward = animator.GetParameter(0);
            right = animator.GetParameter(1);

            initPos = transform.position;

            forwardVal = Mathf.Clamp(forwardVal, -1f, 1f);
            rightVal = Mathf.Clamp(rightVal, -1f, 1f);

            // These two values are set once here and never changed again.
            animator.SetFloat(forward.nameHash, 1f);
            animator.SetFloat(right.nameHash, 0f);
        }

        private void
        Update() {
            // The distance ignores height, so terrain slope doesn't trigger a reset.
            if (Input.GetKeyDown(KeyCode.J) || this.transform.position.XZDistTo(initPos) > resetDist) {
                this.transform.position = initPos;
            }

            if (Input.GetKey(KeyCode.UpArrow))    moveSpeed += 0.1f * Time.deltaTime;;
            // moveSpeed has no lower bound; once it drops below zero, the object moves backward.
            if (Input.GetKey(KeyCode.DownArrow))  moveSpeed -= 0.1f * Time.deltaTime;;

            this.transform.position += this.transform.forward * moveSpeed * Time.deltaTime;
        }
    }
}
