/*
 * Runs the main menu. Start loads the saved audio, mouse, invert and quality settings from
 * PlayerPrefs into the UI, shows only the start canvas and starts looping the first menu track.
 * After that, Update runs every frame: it writes the toggles and sliders back to PlayerPrefs,
 * reapplies the quality level held in the static QualityLevelNumber, and refreshes which quality
 * and continue buttons can be pressed. The Enter and Back methods swap which canvases are enabled,
 * the quality methods store a level and apply it at once, and the remaining methods only raise
 * static flags on other classes. QualityLevelNumber is static, so pauseScript reads and writes the
 * same value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class menuScript: MonoBehaviour
{
    public AudioMixer masterMixer;
    public Canvas startMenu;// Включаем и выключаем сцены
    /// <summary>
    /// Menus are shown and hidden by toggling Canvas.enabled, not by deactivating GameObjects, so
    /// each canvas's object stays active while it is hidden.
    /// </summary>
    public Canvas quitMenu, NewGameWarningMenu, settingsMenu, volumeMenu, qualityMenu, ControlSettingsMenu, authorsMenu, RateMenu ;
    public Button continueButton;

    public GameObject BackgroundPlane1;
    public GameObject BackgroundPlane2;


    /// <summary>
    /// Because this is static, the value outlives scene loads. The quality methods below set it
    /// from 0 to 5, and it is passed straight to QualitySettings.SetQualityLevel as a level index.
    /// </summary>
    public static int QualityLevelNumber = 2;

    /// <summary>
    /// Update changes these buttons only for levels 2, 3 and 5, and each of those levels makes
    /// exactly one of the three non-interactable.
    /// </summary>
    public Button QualityButtonFAST;
    public Button QualityButtonGOOD;
    public Button QualityButtonBEST;


    public AudioClip menue_music1;
    public AudioClip menue_music2;


    public AudioSource AS;

    /// <summary>
    /// Opens the platform's mail handler with a prefilled subject, then switches from the rate
    /// canvas back to the start canvas, just as BackFromRateMenu does.
    /// </summary>
    public void SendEmail()
    {
        string email = "support@studio.example";
        string subject = MyEscapeURL("SHADOW SPIRITS Android Performance");

        Application.OpenURL("mailto:" + email + "?subject=" + subject);
        startMenu.enabled = true;
        RateMenu.enabled = false;
    }
    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }





    /// <summary>
    /// AudioListener.pause is global and survives scene loads, and pauseScript sets it to true
    /// while paused. It is cleared here so the menu is not silent after leaving a paused game.
    /// </summary>
    void Start()
    {
        AudioListener.pause = false;
        BackgroundPlane1.SetActive(true);


        // GetFloat returns 0 for a missing key, so on first run both volume sliders start at 0.
        MusicSlider.value = PlayerPrefs.GetFloat("MusicSliderValue");
        SfxSlider.value = PlayerPrefs.GetFloat("SfxSliderValue");
        // A stored sensitivity of 0 counts as absent, and the slider keeps its scene value. Update
        // then writes 4 for that case, so the slider loads 4 from the next visit on.
        if (PlayerPrefs.GetFloat("MouseSensSlider") != 0)
        {
            MouseSensSlider.value = PlayerPrefs.GetFloat("MouseSensSlider");
        }
        // The default 2 is written only when no level is stored, so a saved FASTEST (0) is kept.
        if (!PlayerPrefs.HasKey("QualityLevelNumber"))
        {
            PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        }
        else
        {
            QualityLevelNumber = PlayerPrefs.GetInt("QualityLevelNumber");
        }
        
        // Each invert flag is stored as 1 for on and any other value for off. A missing key reads
        // as 0, so both toggles start off.
        ToggleInvertX.isOn = PlayerPrefs.GetInt("ToggleInvertX") == 1 ? true : false;
        ToggleInvertY.isOn = PlayerPrefs.GetInt("ToggleInvertY") == 1 ? true : false;




        startMenu = startMenu.GetComponent<Canvas>();
        settingsMenu = settingsMenu.GetComponent<Canvas>();
        volumeMenu = volumeMenu.GetComponent<Canvas>();
        qualityMenu = qualityMenu.GetComponent<Canvas>();
        ControlSettingsMenu = ControlSettingsMenu.GetComponent<Canvas>();
        authorsMenu = authorsMenu.GetComponent<Canvas>();
        quitMenu = quitMenu.GetComponent<Canvas>();
        NewGameWarningMenu = NewGameWarningMenu.GetComponent<Canvas>();
        RateMenu = RateMenu.GetComponent<Canvas>();

        
        // Only the start canvas is left visible, whatever enabled state each canvas was saved with
        // in the scene.
        startMenu.enabled = true;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
        authorsMenu.enabled = false;
        quitMenu.enabled = false;
        NewGameWarningMenu.enabled = false;
        RateMenu.enabled = false;


        // EnterAuthorsMenu and BackFromAuthorsMenu later switch between this track and the second
        // one.
        PlaySound(menue_music1);
    }



    
    /// <summary>
    /// Settings are persisted every frame, so a changed control is saved right away without any
    /// save step.
    /// </summary>
    void Update()
    {

        // When BasementCorridorWHITE.EndAuthors is raised, the authors screen opens. The flag is
        // cleared in the same frame so this block runs only once per raise, and the class's other
        // two static flags are set and cleared alongside it.
        if (BasementCorridorWHITE.EndAuthors)
        {
            EnterAuthorsMenu();
            BasementCorridorWHITE.EndAuthors = false;
            BasementCorridorWHITE.StartToExitInMainMenue = true;
            BasementCorridorWHITE.InDistanse = false;
        }




        // The stored invert flags are rewritten every frame, so they always match the toggles.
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




        // Only levels 2, 3 and 5 are reapplied here. For 0, 1 or 4 no branch runs, so the buttons
        // keep their last state and QualitySettings keeps the level the quality method set. For
        // example, after FANTASTIC sets 5, the third branch leaves only QualityButtonBEST
        // non-interactable.
        if (QualityLevelNumber == 2)
        {
            QualitySettings.SetQualityLevel(QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = false;
            QualityButtonGOOD.GetComponent<Button>().interactable = true;
            QualityButtonBEST.GetComponent<Button>().interactable = true;
        }
        if (QualityLevelNumber == 3)
        {
            QualitySettings.SetQualityLevel(QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = true;
            QualityButtonGOOD.GetComponent<Button>().interactable = false;
            QualityButtonBEST.GetComponent<Button>().interactable = true;
        }
        if (QualityLevelNumber == 5)
        {
            QualitySettings.SetQualityLevel(QualityLevelNumber);
            QualityButtonFAST.GetComponent<Button>().interactable = true;
            QualityButtonGOOD.GetComponent<Button>().interactable = true;
            QualityButtonBEST.GetComponent<Button>().interactable = false;
        }




        // This is rechecked every frame, so the continue button follows
        // SaveStates.GameSavedFirstTime without a scene reload.
        if (SaveStates.GameSavedFirstTime == true)
        {
            continueButton.GetComponent<Button>().interactable = true;
        }
        else if (SaveStates.GameSavedFirstTime == false)
        {
            continueButton.GetComponent<Button>().interactable = false;
        }




        // Start reads these same keys back on the next menu load.
        PlayerPrefs.SetFloat("MusicSliderValue", MusicSlider.GetComponent<Slider>().value);
        PlayerPrefs.SetFloat("SfxSliderValue", SfxSlider.GetComponent<Slider>().value);

        // A stored 0 is replaced by 4, so a sensitivity of 0 lasts at most one frame. For example,
        // dragging the slider to 0 stores 0 through the else branch, and the next frame overwrites
        // it with 4.
        if (PlayerPrefs.GetFloat("MouseSensSlider") == 0)
        {
            PlayerPrefs.SetFloat("MouseSensSlider", 4);
        }
        else
        {
            PlayerPrefs.SetFloat("MouseSensSlider", MouseSensSlider.value);
        }


        // This keeps the stored level in step with the static field, whichever method changed it.
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);



        // Q reloads scene 0 by build index.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Application.LoadLevel(0);
        }
    }

    
    public Slider MusicSlider;
    public Slider SfxSlider;
    public Slider MouseSensSlider;

    public Toggle ToggleInvertX, ToggleInvertY;

    /// <summary>
    /// The value argument goes unused. The slider is read directly, and the same figure goes to
    /// both MouseLook axes.
    /// </summary>
    public void SetSensetive(float value)//задает чуствительность мыши
    {
        UnityStandardAssets.Characters.FirstPerson.MouseLook.XSensitivity = this.MouseSensSlider.value;
        UnityStandardAssets.Characters.FirstPerson.MouseLook.YSensitivity = this.MouseSensSlider.value;
    }


    /// <summary>
    /// The slider value is passed unchanged to the mixer's exposed "sfxVol" parameter, so the
    /// slider's range becomes the parameter's range.
    /// </summary>
    public void SetSfxLvl(float sfxLvl)
    {
        masterMixer.SetFloat("sfxVol", sfxLvl);
    }

    public void SetMusicLvl(float musicLvl)
    {
        masterMixer.SetFloat("musicVol", musicLvl);
    }

    /// <summary>
    /// With a save present, the warning canvas comes first. With none, the new game starts at once
    /// by raising NewGame.NewGameState, as StartNewGame does.
    /// </summary>
    public void SkipNewGameWarningMenu()
    {
        if (SaveStates.GameSavedFirstTime == true)
        {
            EnterNewGameWarningMenu();
        }        
        else if (SaveStates.GameSavedFirstTime == false)
        {
            NewGame.NewGameState = true;
        }
    }

    public void EnterNewGameWarningMenu()
    {
        startMenu.enabled = false;
        NewGameWarningMenu.enabled = true;
    }

    public void EnterRateMenu()
    {
        startMenu.enabled = false;
        RateMenu.enabled = true;
    }



    /// <summary>
    /// Each settings sub-screen enables its own canvas and disables the start canvas, the settings
    /// canvas and the other two sub-screens, leaving exactly one of those five visible.
    /// </summary>
    public void EnterVolumeMenu()
    {
        startMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = true;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
    }
    public void EnterQualityMenu()
    {
        startMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = true;
        ControlSettingsMenu.enabled = false;
    }
    public void EnterControlSettingsMenu()
    {
        startMenu.enabled = false;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = true;
    }


    /// <summary>
    /// Only the start and quit canvases change here. Leaving that canvas is handled by
    /// BackFromExitMenu or ExitGame.
    /// </summary>
    public void EnterEitMenu()
    {
        startMenu.enabled = false;
        quitMenu.enabled = true;
    }

    public void BackFromNewGameWarningMenu()
    {
        startMenu.enabled = true;
        NewGameWarningMenu.enabled = false;
    }
    public void BackFromRateMenu()
    {
        startMenu.enabled = true;
        RateMenu.enabled = false;
    }
    
    /// <summary>
    /// Opens the game's store page in the default handler, then returns to the start canvas as
    /// BackFromRateMenu does.
    /// </summary>
    public void OpenGameInAppStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ValbeLix.ShadowSpirits");// ссылка на игру в плей маркете

        startMenu.enabled = true;
        RateMenu.enabled = false;
    }

    public void BackFromExitMenu()
    {
        startMenu.enabled = true;
        quitMenu.enabled = false;
    }

    public void EnterSettingsMenu()
    {
        startMenu.enabled = false;
        settingsMenu.enabled = true;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
    }

    public void BackFromSettingsMenu()
    {
        startMenu.enabled = true;
        settingsMenu.enabled = false;
        volumeMenu.enabled = false;
        qualityMenu.enabled = false;
        ControlSettingsMenu.enabled = false;
    }



    /// <summary>
    /// Hides the first background plane, shows the second and switches to the second looping track.
    /// BackFromAuthorsMenu reverses each of these changes.
    /// </summary>
    public void EnterAuthorsMenu()
    {
        BackgroundPlane1.SetActive(false);

        BackgroundPlane2.SetActive(true);

        startMenu.enabled = false;
        authorsMenu.enabled = true;

        PlaySound(menue_music2);
    }

    public void BackFromAuthorsMenu()
    {

        BackgroundPlane1.SetActive(true);

        BackgroundPlane2.SetActive(false);

        startMenu.enabled = true;
        authorsMenu.enabled = false;
        
        PlaySound(menue_music1);
    }

    /// <summary>
    /// This only raises the static flag. Nothing in this class reads it.
    /// </summary>
    public void StartNewGame()
    {
        NewGame.NewGameState = true;
    }

    /// <summary>
    /// This only raises SaveStates.LoadLoadingLevel.
    /// </summary>
    public void LoadGame()
    {
        SaveStates.LoadLoadingLevel = true;
    }

    /// <summary>
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit(); // выход из игры на ПК
    }




    /// <summary>
    /// Each quality method stores its level and applies it immediately. Update reapplies the level
    /// every frame only for 2, 3 and 5.
    /// </summary>
    public void FASTEST()
    {
        QualityLevelNumber = 0;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }
    public void FAST()
    {
        QualityLevelNumber = 1;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }
    public void SIMPLE()
    {
        QualityLevelNumber = 2;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }
    public void GOOD()
    {
        QualityLevelNumber = 3;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }
    public void BEAUTIFUL()
    {
        QualityLevelNumber = 4;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }
    public void FANTASTIC()
    {
        QualityLevelNumber = 5;
        PlayerPrefs.SetInt("QualityLevelNumber", QualityLevelNumber);
        QualitySettings.SetQualityLevel(QualityLevelNumber);

    }



    /// <summary>
    /// Calling Play replaces whatever track AS was playing. Every track loops at a fixed source
    /// volume of 0.6.
    /// </summary>
    void PlaySound(AudioClip sound)
    {
        AS.loop = true;
        AS.volume = 0.6f;
        AS.clip = sound;
        AS.Play();
    }


}
