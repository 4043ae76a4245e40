/*
 * On start, initialises the scene's CharacterDialog object in single-player mode.
 */
using UnityEngine;


public class DebugMenu : MonoBehaviour {
    void Start()
    {
        GameObject dialog = GameObject.Find("CharacterDialog");
        CharacterDialog c = dialog.GetComponent<CharacterDialog>();
        c.init(false);
    }

   
}
