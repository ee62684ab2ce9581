/*
 * Exposes a public handler that, each time it is called, sets someVal to a random integer from 0
 * to 9.
 */
using meldefen.Regiments.Platoons;
using UnityEngine;
using Random = UnityEngine.Random;

namespace meldefen.Regiments
{
    public class Subscriber : SceneBehaviour
    {
        public int someVal;

        public void Handler()
        {
            someVal = Random.Range(0, 10);
        }
    }
}
