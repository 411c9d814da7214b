// The host's typed commands, one a line: frames, click, buy, touch, drag, release, type, show, quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Parses one typed line into a verb, an object or method name, and the rest, then acts on the
/// running game through Host. Depending on the verb, reflection calls a public method on an enabled
/// component, an IAPButton starts a store purchase, trigger or pointer events are delivered by
/// hand, or object state is printed. Find looks objects up by exact name, takes the first match,
/// prints a message for a missing name and returns null. Failures of four exception types are
/// printed and the session goes on; Run returns false on quit or once Host.quitRequested is set.
/// </summary>
public static class Commands
{
    /// <summary>Handlers that only a purchase reaches: the store calls them, a click does not.</summary>
    static readonly string[] StoreOnly = { "MainMenu.BUY_vipSuccess", "MainMenu.BUY_noadsSuccess" };

    /// <summary>Runs one command; false once the game should end.</summary>
    public static bool Run(string line)
    {
        // Splits into at most three words, so the third keeps its spaces: "drag Joystick 150 100"
        // gives drag, Joystick and "150 100".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and returns true without checking Host.quitRequested.
        if (words.Length == 0) return true;
        // Runs before the switch for every verb but frames, even an unknown one or one that then
        // fails.
        if (words[0] != "frames") Host.StartPending();
        string name = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : null;
        try
        {
            switch (words[0])
            {
                // No count means one frame; a count that is not an integer throws FormatException,
                // which is reported below.
                case "frames": Host.RunFrames(int.Parse(name ?? "1")); break;
                case "click": Click(name, rest); break;
                case "buy": Buy(name); break;
                case "touch": Touch(name); break;
                case "drag": Pointer(name, rest, true); break;
                case "release": Pointer(name, null, false); break;
                // No text clears the field; an unknown name makes Find return null, and the
                // NullReferenceException is reported below.
                case "type": Find(name).GetComponent<InputField>().text = rest ?? ""; break;
                case "show": Show(name); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is NullReferenceException || e is IndexOutOfRangeException)
        {
            // Only these four exception types are printed; any other one leaves Run.
            Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
        }
        // A command can also end the session, when it led the game to set Host.quitRequested.
        return !Host.quitRequested;
    }

    /// <summary>What a UI button does: calls a public method of the active component, the argument converted.</summary>
    static void Click(string target, string argument)
    {
        string[] parts = (target ?? "").Split('.');
        // A StoreOnly handler also has two parts, so it must be refused here, before the method
        // lookup.
        if (parts.Length != 2 || StoreOnly.Contains(target))
        {
            Console.WriteLine(StoreOnly.Contains(target) ? target + " is reached only through the store (buy)" : "usage: click Component.method [arg]");
            return;
        }
        // Matches the component's short type name among enabled components of Host.Live objects;
        // the first one found wins.
        var script = Host.Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.enabled && c.GetType().Name == parts[0]);
        // Picks a public method by name and arity, none without an argument and one with it,
        // skipping generic ones; among overloads of that arity the first listed wins.
        var method = script?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && !m.ContainsGenericParameters && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null)
        {
            Console.WriteLine("no active " + target + (argument == null ? "()" : "(arg)"));
            return;
        }
        // The text is converted to the parameter type with the invariant culture, so "0.5" becomes
        // the float 0.5; "abc" for an int throws FormatException and a type with no conversion
        // throws InvalidCastException, both reported in Run.
        object[] args = argument == null ? new object[0]
            : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // An exception inside the game method is unwrapped and logged, not reported as a failed
        // command.
        try { method.Invoke(script, args); }
        catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    static void Buy(string productId)
    {
        // Finds an IAPButton on a Host.Live object by product id, such as vip or noads as Scenes
        // sets them up.
        var button = Host.Live().Select(g => g.GetComponent<IAPButton>()).FirstOrDefault(b => b != null && b.productId == productId);
        if (button == null) Console.WriteLine("no shop button for " + productId);
        else button.PurchaseProduct();
    }

    /// <summary>The car's PlayerCollision collider enters NAME's trigger, one frame runs, and it leaves.</summary>
    static void Touch(string name)
    {
        var body = GameObject.FindGameObjectWithTag("PlayerCollision");
        var trigger = Find(name);
        if (body == null || trigger == null) return;
        var collider = body.GetComponent<Collider>();
        // Enter, one frame, then exit; the exit is skipped when the trigger object no longer
        // exists after the frame, which Unity's bool test detects.
        Host.SendTrigger(trigger, collider, true);
        Host.Frame();
        if (trigger) Host.SendTrigger(trigger, collider, false);
    }

    static void Pointer(string name, string point, bool drag)
    {
        var target = Find(name);
        if (target == null) return;
        if (!drag)
        {
            // Release sends an empty PointerEventData to every IPointerUpHandler on the object
            // itself, none to its children.
            foreach (var handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
            return;
        }
        // Needs two invariant numbers: "150 100" gives position (150, 100); no point throws
        // NullReferenceException and a single number IndexOutOfRangeException, both reported in
        // Run.
        float[] xy = point.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        foreach (var handler in target.GetComponents<IDragHandler>()) handler.OnDrag(new PointerEventData { position = new Vector2(xy[0], xy[1]) });
    }

    static GameObject Find(string name)
    {
        // Searches Host.All, where Click, Buy and the listing in Show search Host.Live; the first
        // exact name wins.
        var found = Host.All().FirstOrDefault(g => g.name == name);
        if (found == null) Console.WriteLine("no object named " + name);
        return found;
    }

    /// <summary>Every active Text as "name = text", the screen settings, or one object's state.</summary>
    static void Show(string name)
    {
        if (name == null)
        {
            foreach (var go in Host.Live().Where(g => g.GetComponent<Text>() != null))
                Console.WriteLine(go.name + " = " + go.GetComponent<Text>().text);
            return;
        }
        // The name Screen is taken for the display settings, so an object of that name cannot be
        // shown.
        if (name == "Screen")
        {
            Console.WriteLine("Screen: " + Screen.width + "x" + Screen.height + ", " + Application.targetFrameRate + " fps");
            return;
        }
        var target = Find(name);
        if (target == null) return;
        string state = name + ": " + (target.activeInHierarchy ? "active" : "inactive") + " at " + target.transform.position
            + ", rotation " + target.transform.eulerAngles;
        var text = target.GetComponent<Text>();
        if (text != null) state += ", text \"" + text.text + "\"" + (text.enabled ? "" : " (disabled)");
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null) state += ", " + (toggle.isOn ? "on" : "off");
        var image = target.GetComponent<Image>();
        // Two decimals, so an alpha of 0.5 prints as 0.50.
        if (image != null) state += ", alpha " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        if (image != null && image.sprite != null) state += ", sprite " + image.sprite.rect.width + "x" + image.sprite.rect.height;
        var animator = target.GetComponent<Animator>();
        if (animator != null) state += ", state " + animator.stateName;
        // A playing source with no clip adds an empty name to the list.
        var playing = target.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip?.name).ToArray();
        if (playing.Length > 0) state += ", playing " + string.Join(", ", playing);
        Console.WriteLine(state);
    }
}
