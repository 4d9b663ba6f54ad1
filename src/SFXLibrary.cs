/*
 * Declares one static array of audio sources for shared use.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
public class SFXLibrary : MonoBehaviour
{
  public static AudioSource [] AudioSourcesLibrary;
}
