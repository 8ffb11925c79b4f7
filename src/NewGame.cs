using UnityEngine;

/// <summary>
/// Main menu: starts a new game, level 2, once menuScript asks for one.
/// </summary>
public class NewGame : MonoBehaviour
{
    public static bool NewGameState = false;

    void Update()
    {
        if (NewGameState == true)
        {
            NewGameState = false;
            Application.LoadLevel(2);
        }
    }
}
