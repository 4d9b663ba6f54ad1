/*
 * Reveals a group of butterflies when the player enters this trigger and makes them drift about.
 * Awake caches each butterfly's ButterflyMove, and Start hides them all. Entering the trigger
 * flips playerEntered, and 0.1 s later the butterflies are either shown and tinted or hidden.
 * While playerEntered is set, Update moves every butterfly by its randomX/randomY per second, and
 * MovRandom rerolls those values every 0.8 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateButterflies : MonoBehaviour {
    [Header("Butterflies")]
    public GameObject[] Butterflies;
    /// <summary>
    /// Parallel to Butterflies: entry i is the ButterflyMove of Butterflies[i], and
    /// animButterflies[i] must also exist for every such i.
    /// </summary>
    ButterflyMove[] butterflyMoves;
    [Header("Animator of the Butterflies")]
    public Animator[] animButterflies;
    [Header("Color of the Butterflies")]
    public bool yellow;
    public bool mistic, blue;
    bool playerEntered, butterfliesShown;
    [HideInInspector]
    public bool r;
    WaitForSeconds directionChangeWait;

    void Awake () {
        butterflyMoves = new ButterflyMove[Butterflies.Length];
        for (int i = 0; i < Butterflies.Length; i++) {
            butterflyMoves[i] = Butterflies[i].GetComponent<ButterflyMove> ();
        }
    } //end void Awake

    void Start () {
        for (int i = 0; i < Butterflies.Length; i++) {
            Butterflies[i].SetActive (false);
        }
        directionChangeWait = new WaitForSeconds (0.8f);
    } //end void Start

    void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag ("Player")) {
            // A toggle, not a set: a second entry clears it, which stops Update's drift and makes
            // activateObjects hide the butterflies.
            playerEntered = !playerEntered;
            StartCoroutine (activateObjects ());
        }
    } //end void OnTriggerEnter2D

    void Update () {

        if (playerEntered) {
            for (int i = 0; i < butterflyMoves.Length; i++) {
                if (!r) {
                    StartCoroutine (MovRandom ());
                    r = true;
                }
                // Velocity is in units per second; for example, randomX 0.5 at 60 fps adds about
                // 0.0083 to x each frame. Until the first reroll both values are 0, so the
                // butterflies hover for 0.8 s.
                butterflyMoves[i].transform.position = new Vector3 (butterflyMoves[i].transform.position.x + butterflyMoves[i].randomX * Time.deltaTime, butterflyMoves[i].transform.position.y + butterflyMoves[i].randomY * Time.deltaTime, butterflyMoves[i].transform.position.z);
            }
        }
    } //end void Update
    IEnumerator activateObjects () {
        yield return new WaitForSeconds (0.1f);
        // butterfliesShown is never reset, so only the first entry shows the butterflies.
        if (playerEntered && !butterfliesShown) {
            butterfliesShown = true;
            for (int i = 0; i < Butterflies.Length; i++) {
                Butterflies[i].SetActive (true);
                if (yellow) {
                    animButterflies[i].SetBool ("yellow", true);
                }
                if (mistic) {
                    animButterflies[i].SetBool ("mistic", true);
                }
                if (blue) {
                    animButterflies[i].SetBool ("blue", true);
                }
                AnimatorStateInfo state = animButterflies[i].GetCurrentAnimatorStateInfo (0);
                // Restarting the current state at a random normalized time in 0..1 keeps the
                // butterflies from flapping in step.
                animButterflies[i].Play (state.fullPathHash, -1, Random.Range (0.0f, 1.0f));
            }
        } else {
            for (int i = 0; i < Butterflies.Length; i++) {
                Butterflies[i].SetActive (false);
            }
        }
    } //end IEnumerator activateObjects

    public IEnumerator MovRandom () {
        yield return directionChangeWait;

        for (int i = 0; i < butterflyMoves.Length; i++) {
            butterflyMoves[i].randomX = Random.Range (-1f, 1f);
            butterflyMoves[i].randomY = Random.Range (-1f, 1f);
        }
        r = false;
    } //end IEnumerator

} //end class
