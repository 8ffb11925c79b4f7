using UnityEngine;

/// <summary>
/// Keeps the saved game in PlayerPrefs: pauseScript.Save stores the level being played, and Continue
/// or Load loads it. Present in the main menu and the game scene.
/// </summary>
public class SaveStates : MonoBehaviour
{
    public static bool GameSavedFirstTime = false;
    public static bool SaveingGameData = false;
    public static bool LoadLoadingLevel = false;

    // Read at every scene start, so Continue is offered again after a restart.
    void Awake()
    {
        GameSavedFirstTime = PlayerPrefs.GetInt("GameSavedFirstTime") == 1 ? true : false;
    }

    void Update()
    {
        if (SaveingGameData == true)
        {
            SaveingGameData = false;
            PlayerPrefs.SetInt("SavedLevel", Application.loadedLevel);
            PlayerPrefs.SetInt("GameSavedFirstTime", 1);
            GameSavedFirstTime = true;
        }
        if (LoadLoadingLevel == true)
        {
            LoadLoadingLevel = false;
            Application.LoadLevel(PlayerPrefs.GetInt("SavedLevel"));
        }
    }
}
