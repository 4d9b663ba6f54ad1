/*
 * When destroyed, passes its sprite and world matrix to the shared SpriteBlaster instance's Blast.
 */
using UnityEngine;

namespace Landetor {
    [RequireComponent(typeof(SpriteRenderer))]
    public class BlastOnDestroy : MonoBehaviour {
        void OnDestroy() {
            var sprite = GetComponent<SpriteRenderer>();
            SpriteBlaster.instance.Blast(sprite.sprite, sprite.transform.localToWorldMatrix);
        }
    }
}
