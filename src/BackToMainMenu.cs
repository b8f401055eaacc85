/*
 * Any 2D collider entering this trigger loads the main menu scene.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        
        Application.LoadLevel("DJPO_MainMenuBiteyShark");
       
    }
}
