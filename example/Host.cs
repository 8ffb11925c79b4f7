using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Does the engine's part: builds a level's scene, runs Awake, Start and Update, and turns each
/// typed line into the player's click, slider move or key, then prints what the player sees.
/// </summary>
public class Host
{
    // The slider events that the scenes wire to each slider.
    static readonly Dictionary<string, string> sliderEvents = new Dictionary<string, string>
    {
        { "MusicSlider", "SetMusicLvl" }, { "SfxSlider", "SetSfxLvl" }, { "MouseSensSlider", "SetSensetive" }
    };

    public GameObject scene;
    /// <summary>The scene's objects by the name of the fields they are wired to.</summary>
    public Dictionary<string, UnityEngine.Object> objects;

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Host host = new Host(0);
        Console.WriteLine(host.State());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(host.Run(line));
        }
    }

    public Host(int level)
    {
        Build(level);
    }

    /// <summary>
    /// Level 2 is the game; any other level is the main menu. Canvases start hidden and
    /// GameObjects inactive, until a script shows them.
    /// </summary>
    public void Build(int level)
    {
        Application.loadedLevel = level;
        Application.isLoadingLevel = false;
        scene = new GameObject("level " + level);
        objects = new Dictionary<string, UnityEngine.Object>();
        Type[] scripts = level == 2
            ? new[] { typeof(pauseScript), typeof(SaveStates), typeof(MapPopUP), typeof(BasementCorridorWHITE), typeof(temp_CUT_wall) }
            : new[] { typeof(menuScript), typeof(SaveStates), typeof(NewGame) };
        foreach (Type type in scripts)
        {
            Component script = scene.AddComponent(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(script, Wire(field.Name, field.FieldType));
                }
            }
        }
        scene.SendMessage("Awake");
        scene.SendMessage("Start");
        Frame();
    }

    UnityEngine.Object Wire(string name, Type type)
    {
        if (!objects.ContainsKey(name))
        {
            GameObject gameObject = new GameObject(name);
            if (type == typeof(GameObject))
            {
                gameObject.SetActive(false);
                if (name == "CUTwall_moving")
                {
                    gameObject.AddComponent<Animation>();
                }
                objects[name] = gameObject;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                Component component = gameObject.AddComponent(type);
                if (component is Canvas)
                {
                    ((Canvas)component).enabled = false;
                }
                objects[name] = component;
            }
            else
            {
                objects[name] = (UnityEngine.Object)Activator.CreateInstance(type);
                objects[name].name = name;
            }
        }
        return objects[name];
    }

    void Frame()
    {
        scene.SendMessage("Update");
        Input.keyDown = null;
        if (Application.isLoadingLevel)
        {
            Build(Application.loadedLevel);
        }
    }

    /// <summary>
    /// "key Q" holds Q down for the frame; "Field number" moves that slider or sets that toggle;
    /// "Method [number]" is sent to the scene's scripts. Then one frame runs.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return State();
        }
        float? number = words.Length > 1 && words[0] != "key" ? float.Parse(words[1], CultureInfo.InvariantCulture) : null;
        UnityEngine.Object widget;
        objects.TryGetValue(words[0], out widget);
        if (words[0] == "key")
        {
            Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
        }
        else if (widget is Slider && number != null)
        {
            ((Slider)widget).value = number.Value;
            scene.SendMessage(sliderEvents[words[0]], number.Value);
        }
        else if (widget is Toggle && number != null)
        {
            ((Toggle)widget).isOn = number.Value == 1;
        }
        else
        {
            scene.SendMessage(words[0], number);
        }
        Frame();
        return State();
    }

    /// <summary>
    /// One line: the level, what is shown, the buttons not interactable, the sliders and toggles,
    /// time, audio, clip, quality, mixer and sensitivity.
    /// </summary>
    public string State()
    {
        List<string> shown = new List<string>(), locked = new List<string>(), widgets = new List<string>(), mixer = new List<string>();
        string clip = "none", animation = "";
        foreach (KeyValuePair<string, UnityEngine.Object> pair in objects)
        {
            UnityEngine.Object o = pair.Value;
            if ((o is Behaviour && ((Behaviour)o).enabled && (o is Canvas || o is Button)) || (o is GameObject && ((GameObject)o).activeSelf))
            {
                shown.Add(pair.Key);
            }
            if (o is Button && !((Button)o).interactable)
            {
                locked.Add(pair.Key);
            }
            if (o is Slider)
            {
                widgets.Add(pair.Key + " " + ((Slider)o).value.ToString(CultureInfo.InvariantCulture));
            }
            if (o is Toggle)
            {
                widgets.Add(pair.Key + (((Toggle)o).isOn ? " on" : " off"));
            }
            if (o is AudioSource && ((AudioSource)o).isPlaying)
            {
                clip = ((AudioSource)o).clip.name;
            }
            Animation wall = o is GameObject ? ((GameObject)o).GetComponent<Animation>() : null;
            if (wall != null)
            {
                animation = " | animation " + wall.playing;
            }
            if (o is AudioMixer)
            {
                float value;
                foreach (string name in new[] { "musicVol", "sfxVol" })
                {
                    if (((AudioMixer)o).GetFloat(name, out value))
                    {
                        mixer.Add(name + " " + value.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }
        return "level " + Application.loadedLevel + " | shown: " + string.Join(" ", shown) + " | not interactable: " + string.Join(" ", locked)
            + " | " + string.Join(", ", widgets) + " | timeScale " + Time.timeScale + " | audio " + (AudioListener.pause ? "paused" : "on")
            + " | clip " + clip + " | quality " + QualitySettings.GetQualityLevel() + " | mixer " + string.Join(", ", mixer)
            + " | sensitivity " + UnityStandardAssets.Characters.FirstPerson.MouseLook.XSensitivity + "/" + UnityStandardAssets.Characters.FirstPerson.MouseLook.YSensitivity
            + animation;
    }
}
