/*
 * Builds each scene in code and gives objects the values a scene file would. Start installs Build
 * as SceneManager.sceneBuilder, so a scene that a script asks to load is rebuilt here at the end
 * of Engine.Frame. "Menu" builds the main menu, the hidden four-field selection panel and a
 * MenuEvents object that links them. Any other name builds a match, with four players only for
 * "Game2x2". The reflection helpers let the host write and read private component fields.
 */
using System;
using System.Reflection;
using GamepadInput;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scenes that the engine would load from the build: their objects, the
/// project's components and the values the scene files would give them. Sprites, clips and
/// prefabs are blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Floor and wall boxes are put on these layers, and the checkers' mask is built from them: (1
    /// &lt;&lt; 8) | (1 &lt;&lt; 9) = 256 + 512 = 768.
    /// </summary>
    public const int GroundLayer = 8;
    public const int WallLayer = 9;

    /// <summary>
    /// Holds the name of the last scene built, including scenes built after a LoadScene call.
    /// </summary>
    public static string Current;

    /// <summary>
    /// Starts the program: every object goes and the menu is built.
    /// </summary>
    public static void Start()
    {
        // Clearing first means a second Start does not stack a new menu on top of the old one.
        Engine.Clear();
        // The builder must be set before any frame, because Engine.Frame calls it without a null
        // check when a script loads a scene.
        SceneManager.sceneBuilder = Build;
        Build("Menu");
    }

    static void Build(string scene)
    {
        Current = scene;
        // Logged so the next print shows that the scene changed.
        Engine.log.Add("scene: " + scene);
        if (scene == "Menu")
            Menu();
        else
            Game(scene == "Game2x2");
    }

    static void Menu()
    {
        // Created only in Menu: its Awake keeps the object through loads, so the match reads the
        // menu's picks from it.
        new GameObject("OptionsObject").AddComponent<InfosToGame>();
        new GameObject("AudioController").AddComponent<AudioController>();
        SoundsOnMenu sounds = new GameObject("SoundsOnMenu").AddComponent<SoundsOnMenu>();
        sounds.SFX_ButtonSelect = Clip("SFX_ButtonSelect", 0.3f);
        sounds.SFX_Char_SelectOnPress = Clip("SFX_Char_SelectOnPress", 0.5f);
        sounds.SFX_Char_UnselectOnPress = Clip("SFX_Char_UnselectOnPress", 0.5f);
        sounds.SFX_Main_BackMenu = Clip("SFX_Main_BackMenu", 0.5f);
        sounds.SFX_Main_SelectButton = Clip("SFX_Main_SelectButton", 0.5f);
        // The music clip is 60 seconds long, and the other clips last from 0.3 to 0.5 seconds.
        sounds.ST_MainSound = Clip("ST_MainSound", 60);
        sounds.SFX_ImpossibleConfirm = Clip("SFX_ImpossibleConfirm", 0.5f);
        sounds.SFX_ConfirmClick = Clip("SFX_ConfirmClick", 0.5f);

        cameraMoviment background = new GameObject("BackgroundCamera").AddComponent<cameraMoviment>();
        background.direction = new Vector3(1, 0, 0);
        background.velocity = 0.5f;

        GameObject mainMenu = new GameObject("MainMenu");
        NavigationController navigation = mainMenu.AddComponent<NavigationController>();
        string[] entries = { "1x1", "2x2", "Volume" };
        navigation.buttons = new Image[entries.Length];
        navigation.sliders = new GameObject[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            // Each entry is a single object that appears in both sliders and buttons. Its name
            // ("1x1", "2x2" or "Volume") is what MenuEvents.Update compares with.
            navigation.sliders[i] = Child(entries[i], mainMenu, true);
            navigation.buttons[i] = navigation.sliders[i].AddComponent<Image>();
        }
        // Only the Volume entry is tagged, which is how Program.Screen tells it from the two mode
        // buttons.
        navigation.sliders[2].tag = "Slider";
        Slider volume = navigation.sliders[2].AddComponent<Slider>();
        volume.maxValue = 10;
        // The volume starts at 5 on a scale of 0 to 10.
        volume.value = 5;

        GameObject selectionPanel = new GameObject("PlayerSelection");
        PlayerSelectionScript selection = selectionPanel.AddComponent<PlayerSelectionScript>();
        selection.MainMenuGameObject = mainMenu;
        // LetsGo starts inactive, so the screen prints "hidden" until a script shows it.
        selection.LetsGoButton = Child("LetsGo", selectionPanel, false);
        selection.IMG_Fade = Child("Fade", selectionPanel, true).AddComponent<Image>();
        // The fade starts fully transparent, so the print shows "fade: 0.00".
        selection.IMG_Fade.color = Color.clear;
        selection.ScriptSoundsOnMenu = sounds;
        selection.PlayerAction = new PlayerSelectionAction[4];
        // One colour per field, by index: Field1 gets the first colour and Field4 the last.
        Color[] colors = { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.4f, 0.9f), new Color(0.2f, 0.8f, 0.3f), new Color(0.9f, 0.8f, 0.2f) };
        for (int i = 0; i < 4; i++)
        {
            GameObject field = Child("Field" + (i + 1), selectionPanel, true);
            PlayerSelectionAction action = field.AddComponent<PlayerSelectionAction>();
            action.Arrows = new[] { Child("ArrowUp", field, false), Child("ArrowDown", field, false) };
            action.PressToActive = Child("PressToActive", field, true);
            action.PlayerImage = Child("PlayerImage", field, false);
            action.PlayerImage.AddComponent<Image>();
            action.AButton = Child("AButton", field, false);
            action.BButton = Child("BButton", field, false);
            action.BackGroundIMG = field.AddComponent<Image>();
            action.MyColor = colors[i];
            action.StartedColor = Color.grey;
            // Each field background starts grey.
            action.BackGroundIMG.color = action.StartedColor;
            action.CharactersToSelect = new Sprite[4];
            action.Models = new GameObject[4];
            for (int c = 0; c < 4; c++)
            {
                // The sprites are named Character1 to Character4, and the screen prints the one at
                // IndexToSelect.
                action.CharactersToSelect[c] = new Sprite { name = "Character" + (c + 1) };
                action.Models[c] = Child("Model" + (c + 1), field, false);
            }
            action.UI = field.AddComponent<Animator>();
            action.chinAnim = Child("ChinAnim", field, false);
            action.ScriptPlayerSelection = selection;
            action.ScriptSoundsOnMenu = sounds;
            selection.PlayerAction[i] = action;
        }
        // Deactivated after it is filled in. Engine.Frame only wakes and starts active behaviours,
        // so the selection scripts do not run until MenuEvents shows the panel.
        selectionPanel.SetActive(false);

        MenuEvents events = new GameObject("EventSystem").AddComponent<MenuEvents>();
        events.navigation = navigation;
        events.selectionPanel = selectionPanel;
        events.sounds = sounds;
    }

    static void Game(bool twoVsTwo)
    {
        // Centred at y -0.5 with a height of 1, the floor's top face is at y 0, taking the scale
        // as its size. It spans x from -10 to 10 and z from -10 to 50.
        Box("Floor", new Vector3(0, -0.5f, 20), new Vector3(20, 1, 60), GroundLayer).tag = "Ground";
        // The wall stands at x -8, four units tall, along the same z span as the floor.
        Box("Wall", new Vector3(-8, 2, 20), new Vector3(1, 4, 60), WallLayer).tag = "Wall";

        new GameObject("AudioController").AddComponent<AudioController>();
        SoundsOnGame sounds = new GameObject("SoundsOnGame").AddComponent<SoundsOnGame>();
        sounds.SFX_Hit = Clip("SFX_Hit", 0.3f);
        sounds.SFX_Jump = Clip("SFX_Jump", 0.3f);

        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.players = new PlayerController[twoVsTwo ? 4 : 2];
        for (int i = 0; i < manager.players.Length; i++)
        {
            // In 2x2 the two characters of a CharIndex share its pad, one on each stick.
            bool right = twoVsTwo && i % 2 == 1;
            // In 2x2, i = 2 gives CharIndex 1 on the left stick with LeftShoulder, and i = 3 gives
            // CharIndex 1 on the right stick with RightShoulder. In 1x1, each player has its own
            // CharIndex, the left stick and A.
            manager.players[i] = Character(i, (CharIndex)(twoVsTwo ? i / 2 : i), sounds,
                right ? GamePad.Axis.RightStick : GamePad.Axis.LeftStick,
                !twoVsTwo ? GamePad.Button.A : right ? GamePad.Button.RightShoulder : GamePad.Button.LeftShoulder);
        }

        CameraFollow follow = new GameObject("Camera").AddComponent<CameraFollow>();
        follow.transform.position = new Vector3(0, 4, -8);
        // The camera is always given Players.Two, following the first and the last player: Player1
        // and Player2 in 1x1, Player1 and Player4 in 2x2.
        follow.players = Players.Two;
        follow.target1 = manager.players[0].transform;
        follow.target2 = manager.players[manager.players.Length - 1].transform;
    }

    static PlayerController Character(int number, CharIndex index, SoundsOnGame sounds, GamePad.Axis side, GamePad.Button jump)
    {
        string name = "Player" + (number + 1);
        // Players stand two units apart, at x -3, -1, 1 and 3. At y 1.1 with a height of 2, their
        // feet start 0.1 above the floor.
        GameObject sack = Box(name, new Vector3(-3 + 2 * number, 1.1f, 0), new Vector3(1, 2, 1), 0);
        PlayerController player = sack.AddComponent<PlayerController>();
        player.index = index;
        player.controllerSide = side;
        player.jumpButton = jump;
        player.m_audioController = sounds;
        player.sacoRigidBody = sack.AddComponent<Rigidbody>();
        player.sacoRigidBody.angularDrag = 5;

        // The body stands in the sack; charging lowers the joint's anchor.
        player.rigidbody = new GameObject(name + "Body").AddComponent<Rigidbody>();
        player.joint = player.rigidbody.gameObject.AddComponent<ConfigurableJoint>();
        player.joint.connectedBody = player.sacoRigidBody;
        player.joint.connectedAnchor = new Vector3(0, 1.5f, 0);
        player.anchorLimit = 1;
        player.amount = 0.02f;
        player.jumpLimitForce = 300;

        // The ground checker sits at local y -1 and the head checker at local y +1. Both use the
        // same layer mask, so either one meets the floor or the wall.
        player.groundChecker = Checker("GroundChecker", sack, -1, sounds);
        player.headOnGround = Checker("HeadChecker", sack, 1, sounds);
        // A blank named object used as the prefab. Program.Screen follows the private "trail"
        // field, not this object.
        player.trailPrefab = new GameObject("Trail");

        CharacterSounds voices = Child("Voices", sack, true).AddComponent<CharacterSounds>();
        voices.characterSounds = new[] { Clip(name + "Voice1", 1), Clip(name + "Voice2", 1), Clip(name + "Voice3", 1) };
        sack.AddComponent<ImpactParticleController>().particlePrefab = new GameObject("ImpactParticle");

        // The anchor is also a separate root object. Its private target and offset are set by
        // reflection, and the offset matches the joint's connectedAnchor of 1.5.
        AnchorPositionRefresh anchor = new GameObject(name + "Anchor").AddComponent<AnchorPositionRefresh>();
        Serialize(anchor, "target", sack.transform);
        Serialize(anchor, "offset", new Vector3(0, 1.5f, 0));
        return player;
    }

    // A GroundChecker at the sack's foot or head, with a small box that touches what it meets.
    static GroundChecker Checker(string name, GameObject sack, float y, SoundsOnGame sounds)
    {
        GameObject go = Child(name, sack, true);
        go.transform.localPosition = new Vector3(0, y, 0);
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        go.AddComponent<Collider>();
        GroundChecker checker = go.AddComponent<GroundChecker>();
        // The mask is 768, so the checker reacts only to the ground and wall layers.
        checker.checkLayerMask = (1 << GroundLayer) | (1 << WallLayer);
        checker.audioController = sounds;
        return checker;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, int layer)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        go.transform.position = position;
        go.transform.localScale = size;
        go.AddComponent<Collider>();
        return go;
    }

    static GameObject Child(string name, GameObject parent, bool active)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local values. As a child, the object is removed
        // along with its root, whether by a destroy or by a scene load.
        go.transform.SetParent(parent.transform, false);
        // An inactive child makes activeInHierarchy false for its own children too, so none of
        // their behaviours wake or update.
        go.SetActive(active);
        return go;
    }

    static AudioClip Clip(string name, float length)
    {
        // The length sets how long the stub AudioSource reports isPlaying. For example, a 0.3
        // second clip lasts 15 frames of 0.02 seconds.
        return new AudioClip { name = name, length = length };
    }

    /// <summary>
    /// Sets a field the way a scene file does, private ones included.
    /// </summary>
    static void Serialize(object component, string field, object value)
    {
        // GetField searches only the object's runtime type, so a misspelt name gives null and
        // SetValue then throws. A value of the wrong type also throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
    }

    /// <summary>
    /// Reads a field the way the engine's inspector does, private ones included.
    /// </summary>
    public static T Inspect<T>(object component, string field)
    {
        // The cast throws if the field holds a value of another type, while a null field gives
        // null for a reference type T.
        return (T)component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(component);
    }
}

/// <summary>
/// The engine's UI event system on the main menu: a press of A, once released, runs the button
/// that is highlighted.
/// </summary>
public class MenuEvents : MonoBehaviour
{
    public NavigationController navigation;
    public GameObject selectionPanel;
    public SoundsOnMenu sounds;

    void Update ()
    {
        // Acts only while the main menu is active, and only in the frame in which A is released on
        // any pad.
        if (!navigation.gameObject.activeInHierarchy || !GamePad.GetButtonUp(GamePad.Button.A, GamePad.Index.Any))
            return;
        Image highlighted = Highlighted(navigation);
        // An entry that is neither "1x1" nor "2x2", such as Volume, returns without a sound or a
        // change of panel.
        if (highlighted.gameObject.name == "1x1")
            InfosToGame.Instance.GameMode = InfosToGame.MyGameModes.OneVsOne;
        else if (highlighted.gameObject.name == "2x2")
            InfosToGame.Instance.GameMode = InfosToGame.MyGameModes.TwoVsTwo;
        else
            return;
        // The mode is stored before the main menu is hidden and the selection panel shown, so the
        // selection scripts can read it when they start.
        sounds.GoToCharacterSelection();
        navigation.gameObject.SetActive(false);
        selectionPanel.SetActive(true);
    }

    /// <summary>
    /// The button that NavigationController has coloured as highlighted.
    /// </summary>
    public static Image Highlighted(NavigationController navigation)
    {
        // Array.Find gives the first button whose colour equals red field by field, or null if
        // none is red, which Program.Screen prints as "-".
        return Array.Find(navigation.buttons, x => x.color.Equals(Color.red));
    }
}
