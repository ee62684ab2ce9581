/*
 * AddTF registers tfParams with the active player's tfShop and keeps the returned TaskForce in tf.
 * UpgradeTF has an empty body.
 */
using meldefen.Regiments.Commanders;
using UnityEngine;

namespace meldefen.Regiments
{
    public
    class TEST_TFUpgrade : MonoBehaviour
    {
        public TaskForceParameters tfParams;
        private TaskForce tf;

        private void
        AddTF() {
            tf = GameQueries.activePlayer.tfShop.AddTF(tfParams);
        }

        private void
        UpgradeTF() {

        }
    }
}
