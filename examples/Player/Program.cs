// The Player: does Unity's part for the game's scripts on the engine stand-in (stubs/UnityEngine).
// It loads scene 0, then reads commands, one a line, until the input ends or the game quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // Engine.LoadScene calls the builder stored under index 0 in Engine.Scenes and throws
        // KeyNotFoundException if none is stored there.
        Engine.LoadScene(0);
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null) Commands.Run(line);
        // Quitting is checked before each read, so a command that quits leaves the rest of the
        // input unread.
        if (Engine.Quitting) Console.WriteLine("The game quit.");
    }
}

public static class Commands
{
    /// <summary>
    /// One frame at 60 per second; "wait 0.5" plays Math.Round(0.5 / (1/60)) = 30 frames, and "wait
    /// 0.001" rounds to 0 and plays none.
    /// </summary>
    const float Frame = 1f / 60;
    /// <summary>
    /// The object that got the last hover, kept between commands so that the next hover can send it
    /// OnMouseExit first.
    /// </summary>
    static GameObject hovered;

    public static void Run(string line)
    {
        // For "slide Music Volume 0.5", name is "Music Volume 0.5", before is "Music Volume" and
        // value is 0.5; an empty line gives no first word and falls to default.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = string.Join(' ', words.Skip(1));
        var before = string.Join(' ', words.Skip(1).SkipLast(1));
        var number = float.TryParse(words.LastOrDefault(), out var value);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait" when number:
                    // Stops early when a frame quits the game, so later frames of the wait are not
                    // played.
                    for (int i = (int)Math.Round(value / Frame); i > 0 && !Engine.Quitting; i--) Engine.PlayFrame(Frame);
                    break;
                case "key" when Enum.TryParse<KeyCode>(name, out var key):
                    Input.PressKey(key);
                    // The press is seen only during this one frame, because PlayFrame clears it
                    // through Input.EndFrame after the Updates and coroutines have run.
                    Engine.PlayFrame(Frame);
                    break;
                case "click" when number:
                    Input.PressMouseButton((int)value);
                    Engine.PlayFrame(Frame);
                    break;
                case "hover" when name != "":
                    Hover(Find(name));
                    break;
                case "press" when name != "":
                    var button = Find(name)?.GetComponent<Button>();
                    // Without such an object or a Button nothing happens, and a disabled button
                    // reports instead of invoking; unlike key and click, no frame is played.
                    if (button?.enabled == false) Console.WriteLine(name + " is disabled");
                    else button?.onClick.Invoke();
                    break;
                case "slide" when number:
                    var slider = Find(before)?.GetComponent<Slider>();
                    if (slider == null) break;
                    // The value is stored before the listeners are called, and no frame is played.
                    slider.value = value;
                    slider.onValueChanged.Invoke(value);
                    break;
                case "pick" when number:
                    var dropdown = Find(before)?.GetComponent<Dropdown>();
                    if (dropdown == null) break;
                    // With three options only 0 to 2 pass; a fraction such as 1.7 passes and the
                    // cast turns it into 1.
                    if (value < 0 || value >= dropdown.options.Count) Console.WriteLine(before + " has no option " + value);
                    else dropdown.onValueChanged.Invoke(dropdown.value = (int)value);
                    break;
                case "show" when name != "":
                    Show(Find(name), name);
                    break;
                default:
                    Console.WriteLine("Not a command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // As Unity does with an exception from a script's event handler: logged, and the game goes on.
            Debug.LogException(e);
        }
    }

    static GameObject Find(string name)
    {
        // Takes the first object with this name, whether active or not.
        var found = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (found == null) Console.WriteLine("No object named " + name);
        return found;
    }

    /// <summary>As Unity's input and EventSystem do: OnMouseExit, OnMouseEnter, then the PointerEnter entries.</summary>
    static void Hover(GameObject target)
    {
        if (target == null) return;
        // Contains skips the exit message when nothing was hovered yet or when that object went
        // with a scene load, which clears the list.
        if (Engine.Objects.Contains(hovered)) hovered.SendMessage("OnMouseExit");
        hovered = target;
        // The ray from Camera.ScreenPointToRay starts here and runs along +z, so Physics.Raycast
        // from the mouse can hit this object if its layer is in the mask and it is not behind the
        // ray's start.
        Input.mousePosition = new Vector3(target.transform.position.x, target.transform.position.y, 0);
        target.SendMessage("OnMouseEnter");
        foreach (var entry in target.GetComponents<EventTrigger>().SelectMany(t => t.triggers))
            if (entry.eventID == EventTriggerType.PointerEnter) entry.callback.Invoke(new BaseEventData());
    }

    static void Show(GameObject shown, string name)
    {
        if (shown == null) return;
        // Gives the active state and the rotation, then one part for each component of a known
        // kind; other components give null and are dropped. For example: "Title: active; rotation
        // (0.00, 0.00, 0.00, 1.00); text \"Hi\"".
        var parts = new[] { shown.activeSelf ? "active" : "hidden", "rotation " + shown.transform.rotation }
            .Concat(shown.GetComponents<Component>().Select(c => c switch
            {
                Text text => $"text \"{text.text}\"",
                Image image => $"alpha {image.color.a:0.##}",
                AudioSource audio => $"audio {audio.clip?.name ?? "none"} at volume {audio.volume:0.###}",
                Light light => $"intensity {light.intensity:0.##}",
                Button button => button.enabled ? "enabled" : "disabled",
                Dropdown dropdown => $"options [{string.Join(", ", dropdown.options.Select(o => o.text))}], value {dropdown.value}"
                    + (dropdown.interactable ? "" : ", not interactable"),
                _ => null
            }).Where(part => part != null));
        Console.WriteLine(name + ": " + string.Join("; ", parts));
    }
}
