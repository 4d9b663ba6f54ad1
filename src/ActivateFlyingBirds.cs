/*
 * Sends a flock of birds flying off to the left once the player enters the trigger. Start hides
 * every bird and staggers random animation speeds. The first player entry shows, tints and
 * launches each bird, and any later entry deactivates this object. Each bird jumps to a random
 * spot near where it was placed, is lerped over tempo seconds to a point timeToHideBirds units
 * left of that place, and is then hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivateFlyingBirds : MonoBehaviour {

    public float tempo;
    public float minSpeed = 0.5f;
    public float maxSpeed = 2f;

    public float minSeconds = 0f;
    public float maxSeconds = 1.5f;

    public GameObject[] flyingBirds;
    public Animator[] animBirds;
    [Range (50f, 200f)]
    public float timeToHideBirds;

    [Header("Color do the Flying Birds")]
    public bool yellow;
    public bool red;
    public bool green;
    public bool blue;
    public bool gray;
    public bool arara;

    bool playerEntered;

    void Start () {

        for (int i = 0; i < flyingBirds.Length; i++) {
            StartCoroutine (SetAnimationSpeed ()); //corrotina para setar a velocidade da animação do sprite
            flyingBirds[i].SetActive (false); //pássaros começam invisiveis e inativos
        }

    } //end void Start

    void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag ("Player") && !playerEntered) {
            playerEntered = true;
            StartCoroutine (activateObjects ());
        } else if (other.CompareTag ("Player") && playerEntered) {
            // Deactivating this object also stops any coroutines still running on it, including
            // the flights.
            gameObject.SetActive (false);
        }

    } //end void OnTriggerEnter2D

    IEnumerator activateObjects () {
        for (int i = 0; i < flyingBirds.Length; i++) {
            flyingBirds[i].SetActive (true);
            if (yellow) {
                animBirds[i].SetBool ("yellow", true);
            }
            if (red) {
                animBirds[i].SetBool ("red", true);
            }
            if (green) {
                animBirds[i].SetBool ("green", true);
            }
            if (blue) {
                animBirds[i].SetBool ("blue", true);
            }
            if (gray) {
                animBirds[i].SetBool ("gray", true);
            }
            if (arara) {
                animBirds[i].SetBool ("arara", true);
            }

            // The int overload of Random.Range excludes its max, so the offsets are whole units
            // from -6 to 5 on x and from -4 to 3 on y.
            float x = flyingBirds[i].transform.position.x + Random.Range (-6, 6);
            float y = flyingBirds[i].transform.position.y + Random.Range (-4, 4);
            float z = flyingBirds[i].transform.position.z;
            Vector3 randomPosition = new Vector3 (x, y, z);

            // Measured from the bird's placed position, not from the random start; with
            // timeToHideBirds 100, a bird at x 10 ends at x -90.
            Vector3 endPosition = new Vector3 (flyingBirds[i].transform.position.x - timeToHideBirds, flyingBirds[i].transform.position.y, flyingBirds[i].transform.position.z);

            StartCoroutine (MoveObject (flyingBirds[i].transform, randomPosition, endPosition, tempo));
        }
        yield return new WaitForSeconds (Random.Range (0.01f, 0.03f));
    } //end IEnumerator activateObjects    

    IEnumerator SetAnimationSpeed () {

        for (int i = 0; i < flyingBirds.Length; i++) {
            animBirds[i].speed = Random.Range (minSpeed, maxSpeed);
            // Each bird keeps its random speed only for this random wait, then goes back to normal
            // speed 1.
            yield return new WaitForSeconds (Random.Range (minSeconds, maxSeconds));
            animBirds[i].speed = 1f;
        }
    } //end of IEnumerator SetAnimationSpeed

    IEnumerator MoveObject (Transform thisTransform, Vector3 startPos, Vector3 endPos, float time) {

        float progress = 0.0f;
        // rate is progress per second: tempo 4 gives 0.25, so the flight takes about 4 s. With
        // tempo 0, rate is infinite and the bird lands on endPos in the first frame, because Lerp
        // clamps to 1.
        float rate = 1.0f / time;

        while (progress < 1.0f) {
            progress += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp (startPos, endPos, progress);
            yield return null;
        }

        // This checks every bird, not only the one that finished: each bird at or past this
        // bird's end point is hidden.
        for (int i = 0; i < flyingBirds.Length; i++) {
            if (flyingBirds[i].transform.position.x <= endPos.x) {
                flyingBirds[i].SetActive (false);
            }
        }

    } //end of IEnumerator MoveObject

} //end class
