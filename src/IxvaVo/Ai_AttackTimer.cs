/*
 * Coroutine that waits timeBetweenAttacks seconds on each pass of an endless loop. It runs until
 * it is stopped or its component is destroyed.
 */
using System.Collections;
using UnityEngine;

namespace IxvaVo {

    public class Ai_AttackTimer : MonoBehaviour {
        IEnumerator Wait_And_Attack(int timeBetweenAttacks){
            while (true) {
                yield return new WaitForSeconds(timeBetweenAttacks);
                
            }
        }
    }
}
