/*
 * When the scene starts, hides the avatar through the shared GUIManager instance.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    public class HipsterGUI : MonoBehaviour
    {
        void Start()
        {
            GUIManager.Instance.SetAvatarActive(false);
        }
    }
}
