/*
 * Cross-fades an animator state over 0.01 seconds, starting from a random normalized time.
 */
using UnityEngine;

public class Animations {
    public static void CrossFade(Animator animator, int stateHash, int layerNumber) {
        animator.CrossFade(stateHash, 0.01f, layerNumber, Random.Range(0.0f, 1.0f));    
    }
}
