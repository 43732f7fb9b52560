// The Player's scenes: Unity's part, building scene 0 (the menu) and scene 1 (the game) in code,
// with the fields set as the inspector would have set them. No game logic of its own.
using System.Linq;
using System.Reflection;
using GARTADOR.Assets.Scripts.PlayerControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Slot 0 gets the menu builder and slot 1 the game builder; the tests pass these same indices
    /// to Engine.LoadScene, so each number must stay paired with its builder.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Game;
    }

    static void Menu()
    {
        // The views are made before Common so it can hand them to the MenuController, and the menu
        // buttons are made as their children.
        var main = Make("Main View");
        var credits = Make("Credits View");
        var tutorial = Make("Tutorial View");
        var menu = Common(main, credits, tutorial);
        Press("New Game", main, menu.StartNewGame);
        Press("Credits", main, menu.ShowCredits);
        Press("Tutorial", main, menu.ShowTutorial);
        Press("Exit", main, menu.ExitGame);
        Press("Credits Back", credits, menu.ReturnToMainView);
        Press("Tutorial Back", tutorial, menu.ReturnToMainView);
        // Every Button present gets a MenuButtons, here the six made above. This runs before the
        // two views are switched off: in Unity, whose FindObjectsOfType skips inactive objects,
        // doing it afterwards would miss both Back buttons.
        foreach (var button in Object.FindObjectsOfType<Button>()) button.gameObject.AddComponent<MenuButtons>();
        credits.SetActive(false);
        tutorial.SetActive(false);
    }

    static void Game()
    {
        // The game scene has no menu views, so all three view fields stay null and only
        // ReturnToMain and ExitGame are wired, to the Control Menu.
        var menu = Common(null, null, null);
        var controlMenu = Make("Control Menu");
        Press("Return to Main", controlMenu, menu.ReturnToMain);
        Press("Exit", controlMenu, menu.ExitGame);

        var gui = Make("GUI").AddComponent<GuiController>();
        gui.MouseOverText = Label("Mouse Over Text", null);
        gui.VoiceLineText = Label("Voice Line", null);
        gui.Notepad = Make("Notepad");
        // Note 1 to Note 4 go under the Notepad and are added to gui.NoteControl in that order;
        // the tests expect a fifth noted item to be refused.
        for (int i = 1; i <= 4; i++)
        {
            var note = Make("Note " + i, gui.Notepad);
            note.AddComponent<Text>();
            gui.NoteControl.Add(note.AddComponent<NoteControl>());
        }
        gui.PausePanel = Make("Pause Panel").AddComponent<Image>();
        gui.ControlMenu = controlMenu;

        var game = Make("Game");
        var state = game.AddComponent<GameStateController>();
        game.AddComponent<PlayerManager>();
        state.guiController = gui;
        state.generalAudio = game.AddComponent<GeneralAudioController>();

        Make("Evidence Data").AddComponent<EvidenceDataLoader>();
        Make("Item Details").AddComponent<ItemDetailLoader>();
        // Each key is both the object's name, which the tests hover by, and its string_json_key.
        // With x = 2i - 4 the five sit two apart from -4 (toilet_paper) to 4 (phone), at z = 5.
        var keys = new[] { "toilet_paper", "hand_sanitizer", "money", "pills", "phone" };
        for (int i = 0; i < keys.Length; i++)
        {
            var item = Make(keys[i]);
            item.layer = 6;
            item.transform.position = new Vector3(2 * i - 4, 0, 5);
            item.AddComponent<EvidenceInfo>().string_json_key = keys[i];
        }
        var money = Engine.Objects.First(o => o.name == "money");
        money.AddComponent<MoneyRotator>();
        var looker = Make("Looker");
        looker.transform.position = new Vector3(0, 3, 0);
        looker.AddComponent<ExampleClass>().target = money.transform;

        var background = Make("Background").AddComponent<BackgroundController>();
        var rooms = new[] { "Study", "Kitchen", "Living Room", "Bathroom" };
        // Room i is a child of Background with its own light, Id i and a yaw of 90i: Study 0,
        // Kitchen 90, Living Room 180, Bathroom 270.
        for (int i = 0; i < rooms.Length; i++)
        {
            var room = Make(rooms[i], background.gameObject);
            Make(rooms[i] + " Light", room).AddComponent<Light>().gameObject.AddComponent<LightController>();
            var controller = room.AddComponent<RoomController>();
            controller.Id = i;
            controller.EulerRotation = new Vector3(0, 90 * i, 0);
            // _selected is not public, so reflection sets it, true only for the Study. If the
            // field is renamed, GetField returns null and SetValue throws while the scene is
            // built.
            typeof(RoomController).GetField("_selected", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, i == 0);
        }
        Press("Rotate Left", null, background.RotateLeft).gameObject.AddComponent<ButtonController>();
        Press("Rotate Right", null, background.RotateRight).gameObject.AddComponent<ButtonController>();

        var timer = Make("Timer");
        timer.AddComponent<Text>();
        timer.AddComponent<TimerControl>()._gameController = state;
        // Two listeners run in the order added: gui.TogglePause, then state.PauseGame.
        Press("Pause", null, gui.TogglePause).onClick.AddListener(state.PauseGame);
        Press("Exit House", null, state.OnExitHouse);

        var panel = Make("Report Panel");
        var report = panel.AddComponent<ReportController>();
        // The name order fixes the indices the report reads: Suspect, Crime, Location, Victim, and
        // Format at index 0 ahead of Word 1 to Word 5.
        report.criminal_dropdowns = new[] { "Suspect", "Crime", "Location", "Victim" }
            .Select(name => Make(name, panel).AddComponent<Dropdown>()).ToArray();
        report.sensational_dropdowns = new[] { "Format", "Word 1", "Word 2", "Word 3", "Word 4", "Word 5" }
            .Select(name => Make(name, panel).AddComponent<Dropdown>()).ToArray();
        // The new index is dropped; OnFormatSelection takes no argument.
        report.sensational_dropdowns[0].onValueChanged.AddListener(_ => report.OnFormatSelection());
        report.ScorePanel = Make("Score Panel", panel);
        report.score_text = Label("Score Text", report.ScorePanel);
        var newspaper = Make("Newspaper", panel);
        report.npc = newspaper.AddComponent<NewspaperController>();
        report.npc.headline = Label("Headline", newspaper);
        Press("Submit", panel, ReportController.OnReportSubmitButtonClick);
        state.ReportPanel = panel;

        // Switched off only after all wiring. Score Panel and Newspaper are also switched off
        // themselves, so showing the report panel leaves them hidden.
        foreach (var hidden in new[] { gui.Notepad, gui.PausePanel.gameObject, controlMenu, panel, report.ScorePanel, newspaper })
            hidden.SetActive(false);
    }

    /// <summary>The camera, the fade pane, the MenuController and the music with its volume slider: in both scenes.</summary>
    static MenuController Common(GameObject main, GameObject credits, GameObject tutorial)
    {
        Make("Camera").AddComponent<Camera>();
        var fade = Make("Fade");
        // The pane starts fully opaque; the fade test expects it to reach alpha 0 in about 3.5
        // seconds.
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
        fade.AddComponent<FadeController>();
        var music = Make("Music");
        var audio = music.AddComponent<AudioController>();
        audio._backGroundMusic = music.AddComponent<AudioSource>();
        var volume = Make("Volume");
        volume.AddComponent<Slider>().value = 1;
        audio.MasterVolumeControl = volume.AddComponent<SliderUpdate>();
        var menu = Make("Menu");
        // Menu stays inactive while the view fields are filled, so in Unity the controller's Awake
        // and OnEnable would run only once they are set.
        menu.SetActive(false);
        var controller = menu.AddComponent<MenuController>();
        controller.MenuObject = main;
        controller.CreditsView = credits;
        controller.TutorialView = tutorial;
        menu.SetActive(true);
        return controller;
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        // A null parent leaves the object at the root.
        made.transform.parent = parent?.transform;
        return made;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// Returns the Button so callers can add listeners or components, as the rotate and Pause
    /// buttons do.
    /// </summary>
    static Button Press(string name, GameObject parent, UnityAction onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
