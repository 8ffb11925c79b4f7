using UnityEngine;

/// <summary>
/// The end of the game's corridor: reaching it loads the main menu (level 1), where menuScript opens
/// the credits once through EndAuthors and sets the other two flags.
/// </summary>
public class BasementCorridorWHITE : MonoBehaviour
{
    public static bool EndAuthors = false;
    public static bool StartToExitInMainMenue = false;
    public static bool InDistanse = false;

    void OnTriggerEnter(Collider other)
    {
        InDistanse = true;
    }

    void Update()
    {
        if (InDistanse == true && StartToExitInMainMenue == false)
        {
            EndAuthors = true;
            Application.LoadLevel(1);
        }
    }
}
