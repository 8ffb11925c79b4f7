using UnityEngine;

/// <summary>
/// The in-game map. While it is on screen pauseScript leaves the HUD off and the audio paused, so the
/// map keeps its own pause through a pause and resume.
/// </summary>
public class MapPopUP : MonoBehaviour
{
    public static bool MapOnScreen = false;

    public Canvas mapMenu;
    public Canvas controlMenu;

    public void EnterMap()
    {
        mapMenu.enabled = true;
        MapOnScreen = true;
        controlMenu.enabled = false;
        AudioListener.pause = true;
    }

    /// <summary>
    /// pauseScript.Update brings the HUD and the audio back on the next frame.
    /// </summary>
    public void BackFromMap()
    {
        mapMenu.enabled = false;
        MapOnScreen = false;
    }
}
