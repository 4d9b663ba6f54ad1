/*
 * Clears every saved PlayerPrefs key, then writes LastLevel back as "Level 1".
 */
using UnityEngine;

public class apagaProfile : MonoBehaviour
{

    public void Apagaprofile()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("LastLevel", "Level 1");

    }
}
