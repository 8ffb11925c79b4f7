/*
 * Runs the in-game pause menu and its settings screens. Awake copies the saved sliders, invert
 * flags and quality level from PlayerPrefs into the UI and into the shared
 * menuScript.QualityLevelNumber. Start pushes the sensitivity into MouseLook and puts the canvases
 * into gameplay state. Update writes the settings back every frame and mirrors the static InPause
 * flag onto the background canvas, the control canvas and AudioListener.pause. It also refreshes
 * the quality and continue buttons. Menu methods toggle canvases, set InPause and freeze time with
 * timeScale 0, while Resume and Save set timeScale back to 1; saving, loading and leaving go
 * through static flags or a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


public class pauseScript : MonoBehaviour
{
    public AudioMixer masterMixer;

    
    /// <summary>
    /// These menus are shown and hidden by toggling Canvas.enabled, as in menuScript.
    /// </summary>
    public Canvas pauseMenu;// Включаем и выключаем сцены
    public Canvas settingsMenu, volumeMenu, qualityMenu, ControlSettingsMenu, mainMenuBack;
    public Canvas controlMenu;
    public Canvas backgroundCanvas;
    public Button continueButton, QualityButtonFAST, QualityButtonGOOD, QualityButtonBEST;

    public Button pause;
    public Button startText;
    public Button exitText;
    public bool MouseActive;

    /// <summary>
    /// Because this is static, it keeps its value across scene loads. Start clears it, and Update
    /// reads it every frame to decide what is shown and whether audio is paused.
    /// </summary>
    public static bool InPause = false;

    public Slider MusicSlider;
    public Slider SfxSlider;
    public Slider MouseSensSlider;

    public Toggle ToggleInvertX, ToggleInvertY;


    /// <summary>
    /// Awake runs before Start, so the sliders already hold stored values when Start passes the
    /// sensitivity to MouseLook. Missing keys read as 0, and unlike menuScript, a stored
    /// sensitivity of 0 is loaded here as 0.
    /// </summary>
    void Awake()
    {
        MusicSlider.value = PlayerPrefs.GetFloat("MusicSliderValue");
        SfxSlider.value = PlayerPrefs.GetFloat("SfxSliderValue");
        MouseSensSlider.value = PlayerPrefs.GetFloat("MouseSensSlider");
        // As in menuScript, a stored 0 is kept, so a saved FASTEST level survives into the game
        // scene.
        menuScript.QualityLevelNumber = PlayerPrefs.GetInt("QualityLevelNumber");

        ToggleInvertX.isOn = PlayerPrefs.GetInt("ToggleInvertX") == 1 ? true : false;
        ToggleInvertY.isOn = PlayerPrefs.GetInt("ToggleInvertY") == 1 ? true : false;
    }

    /// <summary>
    /// As in menuScript, the argument goes unused and the slider is read directly.
    /// </summary>
    public void SetSensetive(float value)//задает чуствительность мыши
    {
        UnityStandardAssets.Characters.FirstPerson.MouseLook.XSensitivity = this.MouseSensSlider.value;
        UnityStandardAssets.Characters.FirstPerson.MouseLook.YSensitivity = this.MouseSensSlider.value;
    }


    /// <summary>
    /// The sensitivity is applied here so it takes effect in this scene without the slider being
    /// touched.
    /// </summary>
    void Start()
    {
        UnityStandardAssets.Characters.FirstPerson.MouseLook.XSensitivity = this.MouseSensSlider.value;
        UnityStandardAssets.Characters.FirstPerson.MouseLook.YSensitivity = this.MouseSensSlider.value;

        // menuScript sets this flag when the authors screen is reached through
        // BasementCorridorWHITE.EndAuthors, so it is cleared on entering this scene.
        BasementCorridorWHITE.StartToExitInMainMenue = false;


        pauseMenu = pauseMenu.GetComponent<Canvas>();
        settingsMenu = settingsMenu.GetComponent<Canvas>();
        volumeMenu = volumeMenu.GetComponent<Canvas>();
        qualityMenu = qualityMenu.GetComponent<Canvas>();
        ControlSettingsMenu = ControlSettingsMenu.GetComponent<Canvas>();
        controlMenu = controlMenu.GetComponent<Canvas>();
        backgroundCanvas = backgroundCanvas.GetComponent<Canvas>();
        mainMenuBack = mainMenuBack.GetComponent<Canvas>();

        startText = startText.GetComponent<Button>();
        exitText = exitText.GetComponent<Button>();
        
        // Gameplay state shows only the control canvas. InPause is static and timeScale is global,
        // so both are reset here in case the previous scene was left while paused.
        pauseMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
        controlMenu.enabled = true;
        backgroundCanvas.enabled = false;
        mainMenuBack.enabled = false;

        InPause = false;
        Time.timeScale = 1;



        
    }


    void Update()
    {

        // Z forces level 1 and X logs the current level. If the shared level is 2, 3 or 5, the
        // quality block later in this same Update overwrites the forced level.
        if (Input.GetKeyDown(KeyCode.Z))
        {
            QualitySettings.SetQualityLevel(1);
        }
        if (Input.GetKeyDown(KeyCode.X))
        {
            Debug.Log(QualitySettings.GetQualityLevel());
        }



        if (ToggleInvertX.isOn == true)
        {
            PlayerPrefs.SetInt("ToggleInvertX", 1);
        }
        else if (ToggleInvertX.isOn == false)
        {
            PlayerPrefs.SetInt("ToggleInvertX", 0);
        }
        if (ToggleInvertY.isOn == true)
        {
            PlayerPrefs.SetInt("ToggleInvertY", 1);
        }
        else if (ToggleInvertY.isOn == false)
        {
            PlayerPrefs.SetInt("ToggleInvertY", 0);
        }




        // The paused look depends only on InPause, since the menu methods just set the flag. When
        // unpaused, the control canvas and audio come back only while MapPopUP.MapOnScreen is
        // false; while it is true, they are left as they are.
        if (InPause == true)
        {
            backgroundCanvas.enabled = true;
            controlMenu.enabled = false;
            AudioListener.pause = true;
        }
        else if (InPause == false)
        {
            backgroundCanvas.enabled = false;
            if (MapPopUP.MapOnScreen == false)
            {
                controlMenu.enabled = true;
                AudioListener.pause = false;
            }
        }



        




        // This mirrors menuScript.Update: only shared levels 2, 3 and 5 are reapplied and change
        // the button states.
        if (menuScript.QualityLevelNumber == 2)
        {
            QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = false;
            QualityButtonGOOD.GetComponent<Button>().interactable = true;
            QualityButtonBEST.GetComponent<Button>().interactable = true;
        }
        if (menuScript.QualityLevelNumber == 3)
        {
            QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = true;
            QualityButtonGOOD.GetComponent<Button>().interactable = false;
            QualityButtonBEST.GetComponent<Button>().interactable = true;
        }
        if (menuScript.QualityLevelNumber == 5)
        {
            QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = true;
            QualityButtonGOOD.GetComponent<Button>().interactable = true;
            QualityButtonBEST.GetComponent<Button>().interactable = false;
        }




        if (SaveStates.GameSavedFirstTime == true)
        {
            continueButton.GetComponent<Button>().interactable = true;
        }
        else if (SaveStates.GameSavedFirstTime == false)
        {
            continueButton.GetComponent<Button>().interactable = false;
        }


        // Unlike menuScript, the sensitivity is stored as the slider shows it, so 0 is saved as 0.
        // menuScript then turns a stored 0 into 4 when the menu scene runs.
        PlayerPrefs.SetFloat("MusicSliderValue", MusicSlider.GetComponent<Slider>().value);
        PlayerPrefs.SetFloat("SfxSliderValue", SfxSlider.GetComponent<Slider>().value);
        PlayerPrefs.SetFloat("MouseSensSlider", MouseSensSlider.value);



        // pauseMenu.enabled is already false inside this branch, so only the pause button changes.
        // It is re-enabled once the pause canvas is hidden by Resume or Save.
        if (!pauseMenu.enabled)
        {
            pause.enabled = true;
            pauseMenu.enabled = false;
        }
    }
    /// <summary>
    /// Update keeps running at timeScale 0, so on its next call it sees InPause and shows the
    /// background canvas and pauses audio.
    /// </summary>
    public void paused()
    {
        pause.enabled = false;
        pauseMenu.enabled = true;

        InPause = true;

        Time.timeScale = 0;// замораживает игру
    }


    public void SetSfxLvl(float sfxLvl)
    {
        masterMixer.SetFloat("sfxVol", sfxLvl);
    }

    public void SetMusicLvl(float musicLvl)
    {
        masterMixer.SetFloat("musicVol", musicLvl);
    }




    /// <summary>
    /// Each settings screen sets InPause and timeScale 0 again, so the game stays frozen however
    /// the screen was reached.
    /// </summary>
    public void EnterVolumeMenu()
    {
        pauseMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = true;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;

        InPause = true;

        Time.timeScale = 0;
    }
    public void EnterQualityMenu()
    {
        pauseMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = true;
        ControlSettingsMenu.enabled = false;

        InPause = true;

        Time.timeScale = 0;
    }
    public void EnterControlSettingsMenu()
    {
        pauseMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = true;

        InPause = true;

        Time.timeScale = 0;
    }

    /// <summary>
    /// The exit canvas replaces the pause canvas, and the game stays frozen while it is shown.
    /// </summary>
    public void EnterEitMenu()
    {
        mainMenuBack.enabled = true;
        pauseMenu.enabled = false;

        InPause = true;

        Time.timeScale = 0;
    }

    /// <summary>
    /// Neither this method nor BackFromSettingsMenu touches InPause or timeScale, so the game stays
    /// frozen until Resume or Save.
    /// </summary>
    public void BackFromExitMenu()
    {
        mainMenuBack.enabled = false;
        pauseMenu.enabled = true;
    }

    public void EnterSettingsMenu()
    {
        pauseMenu.enabled = false;
        settingsMenu.enabled = true;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;

        InPause = true;

        Time.timeScale = 0;
    }

    public void BackFromSettingsMenu()
    {
        pauseMenu.enabled = true;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
    }

    /// <summary>
    /// Resume restores time and clears InPause. Update then re-enables the pause button and, unless
    /// the map flag is set, the control canvas and audio.
    /// </summary>
    public void Resume()
    {
        InPause = false;
        pauseMenu.enabled = false;
        Time.timeScale = 1;
    }

    public void Load()
    {
        SaveStates.LoadLoadingLevel = true;
    }
    /// <summary>
    /// Save restores time and shows the cursor before raising SaveStates.SaveingGameData. It leaves
    /// InPause set, so Update keeps the background canvas up and audio paused until Resume or Start
    /// clears the flag.
    /// </summary>
    public void Save()
    {
        pauseMenu.enabled = false;
        Time.timeScale = 1;
        Cursor.visible = true;
        SaveStates.SaveingGameData = true;
    }

    /// <summary>
    /// Scene 1, the main menu, is loaded; timeScale and InPause stay as they are until the game
    /// scene's Start resets them.
    /// </summary>
    public void MainMenuBack()
    {
        Application.LoadLevel(1);
    }





    /// <summary>
    /// These set the same levels as menuScript's methods, writing to the shared static field and
    /// PlayerPrefs so both scenes see the choice.
    /// </summary>
    public void FASTEST()
    {
        menuScript.QualityLevelNumber = 0;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
    public void FAST()
    {
        menuScript.QualityLevelNumber = 1;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
    public void SIMPLE()
    {
        menuScript.QualityLevelNumber = 2;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
    public void GOOD()
    {
        menuScript.QualityLevelNumber = 3;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
    public void BEAUTIFUL()
    {
        menuScript.QualityLevelNumber = 4;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
    public void FANTASTIC()
    {
        menuScript.QualityLevelNumber = 5;
        PlayerPrefs.SetInt("QualityLevelNumber", menuScript.QualityLevelNumber);
        QualitySettings.SetQualityLevel(menuScript.QualityLevelNumber);

    }
}
