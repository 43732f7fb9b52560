// One test a job of ../shared/JOBS.md, run through the Player's scenes and commands,
// then the branches and error paths that the jobs rest on, each beside its job.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene fresh and drives it by text commands. The tests share the working
/// directory, Console.Out and Engine's static state, hence parallel runs are turned off for the
/// assembly.
/// </summary>
public class JobTests
{
    static readonly string Project = FindProject();

    /// <summary>
    /// xUnit makes a new instance per test, so before every test this undoes a temporary working
    /// directory left by an earlier test, registers the builders and clears the quit flag Job03
    /// sets.
    /// </summary>
    public JobTests()
    {
        Directory.SetCurrentDirectory(Project);
        Scenes.Register();
        Engine.Quitting = false;
    }

    /// <summary>
    /// Climbs from the test binaries' folder to the first that holds src/Assets. If none does,
    /// GetDirectoryName finally gives null and Path.Combine throws.
    /// </summary>
    static string FindProject()
    {
        var folder = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(folder, "src", "Assets"))) folder = Path.GetDirectoryName(folder);
        return Path.Combine(folder, "src");
    }

    /// <summary>Runs the Player's commands and returns what the game printed.</summary>
    static string Run(params string[] lines)
    {
        // The finally puts the real console back even when a command throws.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (var line in lines) Commands.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static string Menu(params string[] lines)
    {
        Engine.LoadScene(0);
        return Run(lines);
    }

    static string Game(params string[] lines)
    {
        Engine.LoadScene(1);
        // The prepended wait lets the new scene run 0.1 s first; what it prints then is in the
        // returned text, which the loading tests inspect.
        return Run(lines.Prepend("wait 0.1").ToArray());
    }

    /// <summary>
    /// Per item: hover, left-click to inspect, right-click to note; uninspected items are refused.
    /// </summary>
    static string Note(params string[] items) => Run(items.SelectMany(item => new[] { "hover " + item, "click 0", "click 1" }).ToArray());

    /// <summary>
    /// A word not among the options gives FindIndex -1, which is passed on as the index.
    /// </summary>
    static void Pick(string dropdown, string word) =>
        Run($"pick {dropdown} {Get<Dropdown>(dropdown).options.FindIndex(option => option.text == word)}");

    /// <summary>
    /// Null when no object has the name; Get, Shown and Text then throw, so tests expecting absence
    /// use Object directly.
    /// </summary>
    static GameObject Object(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    static T Get<T>(string name) => Object(name).GetComponent<T>();
    static bool Shown(string name) => Object(name).activeSelf;
    static string Text(string name) => Get<Text>(name).text;
    static string Options(string name) => string.Join(",", Get<Dropdown>(name).options.Select(o => o.text));

    [Fact]
    public void Job01_FadeInClearsThePaneOver3Point5Seconds()
    {
        // Half the 3.5 s fade, 1.75 s, leaves alpha near 0.5; 3.55 s in all must reach exactly 0.
        Menu("wait 1.75");
        Assert.InRange(Get<Image>("Fade").color.a, 0.45f, 0.55f);
        Run("wait 1.8");
        Assert.Equal(0f, Get<Image>("Fade").color.a);
    }

    [Fact]
    public void Job02_MenuButtonsSwitchTheShownView()
    {
        Menu("press Credits");
        Assert.True(Shown("Credits View"));
        Assert.False(Shown("Main View"));
        Run("press Credits Back", "press Tutorial");
        Assert.True(Shown("Tutorial View"));
        Assert.False(Shown("Credits View") || Shown("Main View"));
        Run("press Tutorial Back");
        Assert.True(Shown("Main View"));
        Assert.False(Shown("Tutorial View"));
    }

    [Fact]
    public void Job03_NewGameAndReturnToMainFadeOutThenLoadTheSceneAndExitQuits()
    {
        // The first 4 s let the fade-in finish; New Game fades out before loading, so after 3 s
        // the menu remains and after 4 s it is gone.
        Menu("wait 4", "press New Game", "wait 3");
        Assert.NotNull(Object("Main View"));
        Run("wait 1");
        Assert.Null(Object("Main View"));
        Assert.NotNull(Object("Background"));
        Run("wait 4", "key Escape", "press Return to Main", "wait 4");
        Assert.NotNull(Object("Main View"));
        Run("press Exit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void Job04_PointerEnteringAMenuButtonPlaysTheRollover()
    {
        Assert.Contains("Play menuRollover at volume 0.2", Menu("wait 0.1", "hover Credits"));
    }

    [Fact]
    public void Job05_VolumeSliderScalesTheMusic()
    {
        // Full music volume is 0.2, the level Job13 restores, so a slider at 0.5 gives 0.2 * 0.5 =
        // 0.1.
        Menu("wait 0.1", "slide Volume 0.5");
        Assert.Equal(0.1f, Get<AudioSource>("Music").volume, 0.0001f);
    }

    [Fact]
    public void Job06_RotateTurnsToTheNextRoomAndWrapsRound()
    {
        // Left turns Study at 0 degrees to Kitchen at 90; both buttons stay off until the 0.6 s
        // turn ends.
        Game("press Rotate Left");
        Assert.False(Get<Button>("Rotate Left").enabled || Get<Button>("Rotate Right").enabled);
        Run("wait 0.6");
        Assert.Equal(Quaternion.Euler(new Vector3(0, 90, 0)).ToString(), Object("Background").transform.rotation.ToString());
        Assert.Equal(0f, Get<Light>("Study Light").intensity);
        Assert.Equal(1f, Get<Light>("Kitchen Light").intensity);
        Assert.True(Get<Button>("Rotate Left").enabled && Get<Button>("Rotate Right").enabled);
        // Right steps the other way: Kitchen to Study, then wrapping round to Bathroom at 270.
        Run("press Rotate Right", "wait 0.6", "press Rotate Right", "wait 0.6");
        Assert.Equal(Quaternion.Euler(new Vector3(0, 270, 0)).ToString(), Object("Background").transform.rotation.ToString());
        Assert.Equal(1f, Get<Light>("Bathroom Light").intensity);
    }

    [Fact]
    public void Job07_EachItemGetsItsEntryByKey()
    {
        Assert.DoesNotContain("Error", Game());
        Assert.Equal(5f, Get<EvidenceInfo>("pills").GetCrimeScore());
        Assert.Equal(new[] { "phone", "Karen" }, Get<EvidenceInfo>("phone").GetNouns());
    }

    [Fact]
    public void Job07_GetEntryRefusesAKeyFoundNoTimeOrTwice()
    {
        // This sample.json lists money twice, pills once and phone not at all, covering the
        // duplicate and missing cases.
        var folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(folder, "Assets", "Resources", "Data"));
        File.WriteAllText(Path.Combine(folder, "Assets", "Resources", "Data", "sample.json"),
            "{\"collection\": [{\"name\": \"money\"}, {\"name\": \"money\"}, {\"name\": \"pills\"}]}");
        Directory.SetCurrentDirectory(folder);
        var output = Game();
        var loader = Get<EvidenceDataLoader>("Evidence Data");
        Assert.False(loader.GetEntry("money", out var data));
        Assert.Null(data);
        Assert.False(loader.GetEntry("phone", out _));
        Assert.True(loader.GetEntry("pills", out _));
        Assert.Contains("Error: Could not get information for money", output);
        Assert.Contains("Error: Could not get information for phone", output);
        Assert.DoesNotContain("Could not get information for pills", output);
        // Without an entry, money still takes hover, inspect and note, and the report submits with
        // zero scores.
        output += Run("hover money", "click 0", "click 1", "press Exit House", "wait 0.1", "press Submit");
        Assert.DoesNotContain("Exception", output);
        Assert.Equal("money", Text("Mouse Over Text"));
        Assert.Equal("Crime Report: 0 \n Story Headline: 0 \n Total: 0", Text("Score Text"));
    }

    [Fact]
    public void Job08_HoverShowsTheItemsNameAndLeavingClearsIt()
    {
        Game("hover money");
        Assert.Equal("money", Text("Mouse Over Text"));
        Run("hover Timer");
        Assert.Equal("", Text("Mouse Over Text"));
    }

    [Fact]
    public void Job09_LeftClickInspectsForTextDuration()
    {
        // The line still shows at 5.0 s after loading (0.1 + 4.9) and is gone by 5.2 s.
        var output = Game("hover pills", "click 0", "wait 4.9");
        Assert.Equal("An empty bottle of sleeping pills on the nightstand.", Text("Voice Line"));
        Assert.Contains("Play mcvoice_pills_onlook at volume 0.1", output);
        Assert.True(Get<EvidenceInfo>("pills").has_been_inspected);
        Run("wait 0.2");
        Assert.Equal("", Text("Voice Line"));
    }

    [Fact]
    public void Job10_RightClickNotesAnInspectedItem()
    {
        var output = Game("hover money", "click 0", "click 1");
        Assert.True(Get<EvidenceInfo>("money").has_been_noted);
        Assert.Equal("Nobody leaves this much money lying around. Noted.", Text("Voice Line"));
        Assert.Contains("Play mcvoice_money_onpickup at volume 0.1", output);
    }

    [Fact]
    public void Job10_NotepadRefusesUninspectedAndFifthItemsAndGivesOneBack()
    {
        Game("hover money", "click 1");
        Assert.Equal("What is that?", Text("Voice Line"));
        Assert.False(Get<EvidenceInfo>("money").has_been_noted);
        // Four notes fill the pad, so phone is refused; right-clicking noted money gives it back,
        // freeing a slot for phone.
        Note("toilet_paper", "hand_sanitizer", "money", "pills");
        var output = Note("phone");
        Assert.Equal("I think I'm full up", Text("Voice Line"));
        Assert.Contains("Play mcvoice_reject at volume 0.1", output);
        Assert.False(Get<EvidenceInfo>("phone").has_been_noted);
        Run("hover money", "click 1", "hover phone", "click 1");
        Assert.False(Get<EvidenceInfo>("money").has_been_noted);
        Assert.True(Get<EvidenceInfo>("phone").has_been_noted);
    }

    [Fact]
    public void Job11_NKeyTogglesTheNotepadListingNotedKeys()
    {
        Game("key N");
        Assert.True(Shown("Notepad"));
        Assert.All(Enumerable.Range(1, 4), i => Assert.Equal("", Text("Note " + i)));
        Run("key N");
        Assert.False(Shown("Notepad"));
        Note("pills", "money");
        Run("key N");
        // Pills was noted first, yet money is listed first.
        Assert.Equal(new[] { "money", "pills", "", "" }, Enumerable.Range(1, 4).Select(i => Text("Note " + i)));
    }

    [Fact]
    public void Job12_EscapeTogglesTheControlMenu()
    {
        Game("key Escape");
        Assert.True(Shown("Control Menu"));
        Run("key Escape");
        Assert.False(Shown("Control Menu"));
    }

    [Fact]
    public void Job13_PauseButtonShowsThePanelAndLowersTheMusicThenRestoresIt()
    {
        Game("press Pause");
        Assert.True(Shown("Pause Panel"));
        Assert.Equal(0.05f, Get<AudioSource>("Music").volume);
        Run("press Pause");
        Assert.False(Shown("Pause Panel"));
        Assert.Equal(0.2f, Get<AudioSource>("Music").volume);
    }

    [Fact]
    public void Job13_WhilePausedKeysAndClicksDoNothingAndTheClockStands()
    {
        Game("wait 1", "key P");
        Assert.Equal(0.05f, Get<AudioSource>("Music").volume);
        var clock = Text("Timer");
        // Two paused seconds leave the clock text unchanged, and no key or click takes effect.
        Run("wait 2", "key N", "key Escape", "hover money", "click 0");
        Assert.Equal(clock, Text("Timer"));
        Assert.False(Shown("Notepad") || Shown("Control Menu") || Get<EvidenceInfo>("money").has_been_inspected);
    }

    [Fact]
    public void Job14_TimerShowsMinutesAndSecondsAndKarenComesEvery120Seconds()
    {
        // 125 s plus the 0.1 s start is 2 min 5 s, past the first 120-second mark.
        var output = Game("wait 125");
        Assert.Equal("02 : 05", Text("Timer"));
        Assert.Contains("Warning: KAREN EVENT 1", output);
    }

    [Fact]
    public void Job15_LeavingTheHouseOpensTheReportWithPresetAndNotedWords()
    {
        Game();
        Note("money");
        Run("press Exit House", "wait 0.1");
        Assert.True(Shown("Report Panel"));
        Assert.True(Get<GameStateController>("Game").game_paused);
        // The preset words come first, then money and cash, which come from the noted money item.
        Assert.Equal("Melvin,crime,accident,murderer,room,police,investigator,money,cash", Options("Suspect"));
        Assert.Equal("suicide,homocide,murder,dying,paid,bribed", Options("Crime"));
        Assert.Equal("Study,Kitchen,Living Room,Bathroom", Options("Location"));
        Assert.Equal("dirty,crisp", Options("Word 1"));
    }

    [Fact]
    public void Job16_SubmittingScoresTheChosenWordsAndPrintsTheHeadline()
    {
        Game();
        Note("money", "pills");
        // Format 1 gives Word 1 its own list and disables Word 5. The picks score 9 for the report
        // and 10 for the headline, 19 in all.
        Run("press Exit House", "wait 0.1", "pick Format 1");
        Assert.StartsWith("secrets,habbits", Options("Word 1"));
        Assert.False(Get<Dropdown>("Word 5").interactable);
        Pick("Suspect", "money");
        Pick("Crime", "poisoned");
        Pick("Word 2", "lethal");
        Pick("Word 3", "cash");
        Pick("Word 4", "secretly");
        Run("press Submit");
        Assert.Equal("Crime Report: 9 \n Story Headline: 10 \n Total: 19", Text("Score Text"));
        Assert.True(Shown("Score Panel") && Shown("Newspaper"));
        Assert.Equal("# secrets about lethal cash secretly", Text("Headline"));
    }

    [Fact]
    public void Job16_SwitchingFormatsKeepsEachWordListAndScoresOnlyTheFormatsWords()
    {
        Game();
        Note("money");
        // Returning to format 1 shows its Word 1 list rebuilt, not appended to. Picks made under
        // formats 1 and 0 are dropped when format 2 is submitted, scoring 0 and filling its
        // headline with the first option, Melvin.
        Run("press Exit House", "wait 0.1", "pick Format 1", "pick Format 3", "pick Format 2");
        Assert.Equal(Options("Suspect"), Options("Word 1"));
        Run("pick Format 1");
        Assert.Equal("secrets,habbits,mysteries,things,hobbies,activities," + Options("Suspect"), Options("Word 1"));
        Pick("Word 1", "cash");
        Run("pick Format 0");
        Pick("Word 5", "cash");
        Run("pick Format 2", "press Submit");
        Assert.Equal("Crime Report: 0 \n Story Headline: 0 \n Total: 0", Text("Score Text"));
        Assert.Equal("Melvin isn't Melvin, it is Melvin and here's why!", Text("Headline"));
    }

    [Fact]
    public void Job16_PresetWordsScoreNothingAndEveryFormatFillsItsHeadline()
    {
        Game();
        Note("phone");
        Run("press Exit House", "wait 0.1");
        // With default picks each format scores 0 and leaves no unfilled brace in a non-empty
        // headline.
        for (int format = 0; format < 4; format++)
        {
            Run($"pick Format {format}", "press Submit");
            Assert.StartsWith("Crime Report: 0 ", Text("Score Text"));
            Assert.DoesNotContain("{", Text("Headline"));
            Assert.NotEqual("", Text("Headline"));
        }
    }

    [Fact]
    public void Job17_ItemDetailsAreReadLineByLineAndLogged()
    {
        var output = Game();
        Assert.Equal(5, Get<ItemDetailLoader>("Item Details").item_list.Count);
        Assert.Contains("A cracked phone with forty missed calls from Karen.", output);
    }

    [Fact]
    public void Job17_MissingItemDetailsFileIsLogged()
    {
        // An empty temporary folder, so the details file cannot be found.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Assert.Contains("Error: couldn't find game json file", Game());
    }

    [Fact]
    public void Job18_MoneySpinsAndTheLookerFacesIt()
    {
        Game();
        var before = Object("money").transform.rotation.ToString();
        // One second must change money's rotation; the looker at (0, 3, 0) faces money at (0, 0,
        // 5) with a fixed rotation.
        Run("wait 1");
        Assert.NotEqual(before, Object("money").transform.rotation.ToString());
        Assert.Equal("(0.19, -0.19, 0.68, 0.68)", Object("Looker").transform.rotation.ToString());
    }
}
