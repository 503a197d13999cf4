/*
 * Builds one stage's scene by reflection and plays text commands against it, reporting what each
 * command changed. The constructor makes the manager and the stage's keypads as root components.
 * Fill then walks their serialized fields, using New to create objects, list entries and extra
 * components, and records every GameObject it makes in paths under its field path. Next the
 * constructor wires the keypad events and hides or turns off the objects listed for the stage. Do
 * takes a snapshot of every recorded object before and after a wait, a tap or a method call, and
 * returns only the entries whose values differ.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part for one stage: the scene built from the manager's and keypads' own fields, frames,
/// and the player's commands with what they changed.
/// </summary>
public class StageScene
{
    /// <summary>
    /// DeclaredOnly gives each class level only its own fields, so Fill climbs the base types
    /// itself and visits each field once.
    /// </summary>
    const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Fill recurses only into classes from this assembly, and its base-type climb stops when it
    /// leaves it.
    /// </summary>
    static readonly Assembly game = typeof(GameManager).Assembly;

    // The stages' keypads: "Keypad.event=Handler" wires an event to the manager, "Keypad.event"
    // prints it.
    static readonly Dictionary<int, string[]> keypads = new Dictionary<int, string[]>
    {
        [1] = new[] { "InputSt01.okevent", "InputSt01.errorevent", "InputFiguresSt01.okevent", "InputFiguresSt01.errorevent" },
        [2] = new[] { "InputSt021.okevent=DoorInputClear", "InputSt021.errorevent=DoorInputError" },
        [3] = new string[0],
        [4] = new[] { "LockInputSt04.okevent=ShelfLockClear" },
        [5] = new[] { "EPTInputSt05.okevent", "KeyInputSt05.okevent", "KeyInputSt05.ngevent" },
        [6] = new[] { "SunInputSt06.okevent=OnClearMonitorInput", "BlueInputSt06.okevent=ClearBlueKeyInput" },
        [7] = new[] { "CancelInputSt07.okevent" },
        [8] = new[] { "KeyInputSt08.okevent=KeyAnswerOk", "KeyInputSt08.ngevent=KeyAnswerng" },
    };

    // List sizes, by "Root.field", field, then Root (the manager or keypad that holds them).
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        ["location"] = 11, ["bookpage"] = 3, ["text_popup"] = 6, ["sprite"] = 10, ["EPTInputSt05.sprite"] = 2,
        ["InputSt01"] = 9, ["InputFiguresSt01"] = 9, ["InputSt021"] = 9, ["LockInputSt04"] = 5, ["EPTInputSt05"] = 5,
        ["KeyInputSt05"] = 5, ["SunInputSt06"] = 3, ["BlueInputSt06"] = 9, ["CancelInputSt07"] = 6, ["KeyInputSt08"] = 6,
    };

    // What each stage's code shows before anything hides it starts hidden, and "field.enabled" a
    // part it first turns on starts off: by field name, "field[i]" for one entry of a list.
    static readonly Dictionary<int, string> starts = new Dictionary<int, string>
    {
        [1] = "push_btn",
        [2] = "scr03_Paper_Glasspaste scr03_password_Glasspaste scr03_glass_boy scr03_glass_boy_01 scr03_glass_boy_02"
            + " scr03_glass_boy_03 scr03_glass_boy_04_02 scr002_out_green_left scr002_out_green_center scr02_back_black"
            + " scr02_shelfdrawer_under scr02_shelfdrawer_top scr03_boy_smiling scr03_handwash_paper scr03_password_paper"
            + " scr03_upup_handwash scr02_greenlamp_left scr02_greenlamp_center scr02_input_success scr02_input_error"
            + " scr02_figures_group scr02_figures_cols scr02_Bainder_zoom bookpage[1] bookpage[2] tenky_btn_blocker_col push_btn",
        [3] = "girl scf05_left_greenbutton scf05_right_red scr04_black_screen scr00_kanagusetupup scr00_kanagusetup"
            + " scr05_shelfdrawer_top scr05_shelfdrawer_under scr05_shelfdrawer_toplittle scr05_shelfdrawer_underlittle"
            + " scr05_jyougi_01 scr05_jyougi_02 scr05_books_02 scr01_poster_ruler scr05_poster_ruler scr05_UP_Switchboard_03"
            + " scr05_left_greenbutton scr05_right_redbutton map_next scr05_btns_vanish",
        [4] = "scr07_securityLight boy2 scr08_black_screen scr02_DigitalClock_Battery scr02_DigitalClock_Open"
            + " scr02_Bainder_zoom scr03boy sfr03_boy_smail scr07_Clock_back scr07shelfopen scr07_securitycard scr07_lighton"
            + " bookpage[1] bookpage[2] scr07_boy_talk_col.enabled",
        [5] = "insertbutton",
        [6] = "text_popup popup_btn sunflowaropen sundooropen sunkirakira sunolddown tane boy scr08_code_out scr08_code_in"
            + " scr08_Zoom_Shelf itempenlight itembatteryset itemflush_on scr08_Monitor_text scr08_sunflowerdooropen"
            + " scr08_sundooropen scr08_Blue_Shel_Open bookpage[1] bookpage[2] boylaugh penred",
        [7] = "btns.enabled",
        [8] = "girlface girllaugh boylaugh scr06_open_door scr03_UP_WallShelf_open scr03_UP_WallShelf_Wire_02"
            + " scr04_seed_putdown scr04_morumotto02 scr06_set_Parts01 scr06_set_Parts02 scr06_Frontdesk_Box_open"
            + " scr06_Signboard_Cover_Key scr06_btbtns item_brochure bookpage[1] bookpage[2] scr04_l_col.enabled scr04_r_col.enabled",
    };

    // Components the code finds beside a field's own, by "Root.field", field or the field's type.
    static readonly Dictionary<string, Type> parts = new Dictionary<string, Type>
    {
        ["obj"] = typeof(UI2DSprite), ["text_frame"] = typeof(UI2DSprite), ["SpriteController"] = typeof(SpriteRenderer),
        ["KeyInputSt05.btns"] = typeof(SpriteRenderer), ["BlueInputSt06.btns"] = typeof(SpriteRenderer),
        ["SunInputSt06.btns"] = typeof(TweenScale),
    };

    /// <summary>
    /// These are hidden right after the build, before any frame runs; Find throws if a path is
    /// missing.
    /// </summary>
    static readonly string[] hidden = { "up_screen.obj", "up_screen.blocker", "up_screen.allblocker", "screen.blocker" };

    /// <summary>
    /// Each GameObject built here, keyed to the field path that made it; Find, the starts pass and
    /// Snapshot all read it.
    /// </summary>
    readonly Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();
    /// <summary>
    /// The manager comes first, then the keypads; New hands these out for any field of their type.
    /// </summary>
    readonly List<Component> roots = new List<Component>();
    public readonly GameManager manager;

    /// <summary>
    /// Builds the stage as the stage select would load it; frames run on the first command.
    /// </summary>
    public StageScene(int stage)
    {
        PlayerLoop.Reset();
        // Set before the manager is built, because LocationEvent and StageSave read it; stage 2
        // looks up the type "Manager02".
        GameEngine.stage_num = stage;
        manager = (GameManager)Root(game.GetType("Manager" + stage.ToString("00")));
        // A keypad named by two wires gets a single root; stage 3 builds the manager alone.
        foreach (string wire in keypads[stage].Select(w => w.Split('.')[0]).Distinct())
        {
            Root(game.GetType(wire));
        }
        foreach (Component root in roots)
        {
            // The manager's fields get no prefix, so paths read "ui.tool.top.obj", while a
            // keypad's read "InputSt01.btns[2]".
            Fill(root, root.GetType().Name, root == manager ? "" : root.GetType().Name + ".", root.transform);
        }
        foreach (string wire in keypads[stage])
        {
            // "InputSt021.okevent=DoorInputClear" splits into the keypad, the event and the
            // handler.
            string[] names = wire.Split('.', '=');
            Component keypad = roots.Find(r => r.GetType().Name == names[0]);
            // Fill has already put a fresh UnityEvent in this field, so the listener is its only
            // one.
            UnityEvent call = (UnityEvent)keypad.GetType().GetField(names[1], Fields).GetValue(keypad);
            // Only public manager methods are found; with no "=" part the event is printed
            // instead.
            MethodInfo handler = names.Length > 2 ? manager.GetType().GetMethod(names[2]) : null;
            call.AddListener(() =>
            {
                if (handler != null)
                {
                    // Invoked with no arguments, so a handler must take none.
                    handler.Invoke(manager, null);
                }
                else
                {
                    Console.WriteLine("event: " + wire);
                }
            });
        }
        foreach (string path in hidden)
        {
            Find(path).SetActive(false);
        }
        foreach (string name in starts[stage].Split(' '))
        {
            // "scr07_boy_talk_col.enabled" keeps that object shown but turns off all its
            // Behaviours.
            string field = name.Replace(".enabled", "");
            foreach (KeyValuePair<GameObject, string> obj in paths)
            {
                // Only the last path segment is compared, so a field of that name under any root
                // or nested object matches.
                string at = obj.Value.Split('.').Last();
                // "text_popup" matches "text_popup[0]" to "text_popup[5]", while "bookpage[1]"
                // matches that entry alone.
                if (at == field || at.StartsWith(field + "["))
                {
                    if (field == name)
                    {
                        obj.Key.SetActive(false);
                        continue;
                    }
                    foreach (Behaviour part in obj.Key.GetComponents<Behaviour>())
                    {
                        part.enabled = false;
                    }
                }
            }
        }
        // The top bar hangs from the top of the screen, 92 high; the others stand on its bottom.
        UI2DSprite top = manager.ui.tool.top.obj.GetComponent<UI2DSprite>();
        // The top bar's obj has a UI2DSprite because parts adds one to every field named "obj";
        // both anchors tie to the screen's top edge.
        top.topAnchor.relative = 1;
        top.bottomAnchor.relative = 1;
        top.bottomAnchor.absolute = -92;
    }

    /// <summary>
    /// The scene's object at that field path, as "ui.tool.top.obj" or "InputSt01.btncols[2]".
    /// </summary>
    public GameObject Find(string path)
    {
        // First throws when no path matches.
        return paths.First(p => p.Value == path).Key;
    }

    Component Root(Type type)
    {
        // A root has no parent, and its path is just the type name.
        GameObject obj = new GameObject(type.Name);
        paths[obj] = type.Name;
        Component root = obj.AddComponent(type);
        roots.Add(root);
        return root;
    }

    // Fills what Unity serializes: public and [SerializeField] fields of the game's classes.
    void Fill(object target, string root, string path, Transform parent)
    {
        // For Manager02 this reads Manager02's own fields, then GameManager's, and stops at
        // MonoBehaviour.
        for (Type type = target.GetType(); type.Assembly == game; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(Fields))
            {
                // Private fields without [SerializeField], such as text_events, keep whatever they
                // hold.
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                {
                    continue;
                }
                Type kind = field.FieldType;
                object value = field.GetValue(target);
                string at = path + field.Name;
                // Lists are checked before Unity objects, so List<GameObject> gets entries;
                // existing entries stay and the list is only padded up to Size.
                if (typeof(IList).IsAssignableFrom(kind))
                {
                    IList list = (IList)(value ?? Activator.CreateInstance(kind));
                    value = list;
                    for (int i = list.Count; i < Size(root, field.Name); i++)
                    {
                        // Entries are named "00", "01" and so on, which LocationMove parses as
                        // location numbers, starting at "00".
                        list.Add(New(kind.GetGenericArguments()[0], i.ToString("00"), at + "[" + i + "]", root, field.Name, parent));
                    }
                }
                else if (kind == typeof(UnityEvent))
                {
                    // Every event is replaced with an empty one before the constructor wires it.
                    value = new UnityEvent();
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(kind))
                {
                    // A field typed as the manager or a keypad, such as KeyInputSt08.mana,
                    // receives that root from New.
                    value = New(kind, field.Name, at, root, field.Name, parent);
                }
                else if (kind.Assembly == game && !kind.IsEnum)
                {
                    // A nested serializable class keeps its initialized instance, so now_up stays
                    // ""; its fields continue the path, as "up_screen.obj".
                    value = value ?? Activator.CreateInstance(kind);
                    Fill(value, root, at + ".", parent);
                }
                // Strings, numbers and bools are written back unchanged.
                field.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// The first key found wins: KeyInputSt08's btns hit neither "KeyInputSt08.btns" nor "btns", so
    /// the root's 6 applies, while "EPTInputSt05.sprite" gives 2 before "sprite" can give 10.
    /// </summary>
    int Size(string root, string field)
    {
        foreach (string key in new[] { root + "." + field, field, root })
        {
            if (sizes.TryGetValue(key, out int size))
            {
                return size;
            }
        }
        // Zero leaves the list as it was built.
        return 0;
    }

    object New(Type type, string name, string path, string root, string field, Transform parent)
    {
        // Sharing the roots keeps one manager and one of each keypad in the scene.
        Component made = roots.Find(type.IsInstanceOfType);
        if (made != null)
        {
            return made;
        }
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
        {
            // Assets such as sprites are made with a parameterless constructor; they get no path,
            // so Snapshot never reports them.
            object value = Activator.CreateInstance(type);
            if (value is UnityEngine.Object asset)
            {
                asset.name = name;
            }
            return value;
        }
        GameObject obj = new GameObject(name);
        // The parent is the transform of the root or of the component that owns the field.
        obj.transform.SetParent(parent);
        paths[obj] = path;
        // Unlike Size, every matching key adds its component: the "SpriteController" type key adds
        // the SpriteRenderer that ChangeNum reads.
        foreach (string key in new[] { root + "." + field, field, type.Name })
        {
            if (parts.TryGetValue(key, out Type part))
            {
                obj.AddComponent(part);
            }
        }
        if (type == typeof(GameObject))
        {
            return obj;
        }
        Component component = obj.AddComponent(type);
        if (type.Assembly == game)
        {
            // A nested game component becomes its children's parent, but keeps the root's name for
            // the Size and parts lookups.
            Fill(component, root, path + ".", obj.transform);
        }
        return component;
    }

    /// <summary>
    /// Plays one command and tells what it changed: "wait S", "tap NAME [3d]", "Method args" of the
    /// manager, "Class.Method args" of a component, "# comment".
    /// </summary>
    public string Do(string command)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            // Blank lines and comments skip both snapshots.
            return "";
        }
        Dictionary<string, string> before = Snapshot();
        if (words[0] == "wait")
        {
            // "wait 0.5" runs half a second; the invariant culture reads the decimal point the
            // same everywhere.
            PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "tap")
        {
            // "tap girl_col" uses a 2D collider and "tap door 3d" a 3D one.
            PlayerLoop.Tap(Target(words[1], words.Length > 2 && words[2] == "3d"));
        }
        else
        {
            Call(words);
        }
        StringBuilder changes = new StringBuilder();
        foreach (KeyValuePair<string, string> now in Snapshot())
        {
            // Only keys present in both snapshots are compared, so an object added during the
            // command, such as a new tap target, is reported only when it changes later.
            if (before.TryGetValue(now.Key, out string old) && old != now.Value)
            {
                changes.AppendLine("  " + now.Key + ": " + now.Value);
            }
        }
        return changes.ToString();
    }

    /// <summary>
    /// Plays each line of a script.
    /// </summary>
    public void Play(string script)
    {
        // Trim also removes a trailing '\r'; what each line changed is discarded.
        foreach (string line in script.Split('\n'))
        {
            Do(line.Trim());
        }
    }

    // The object of that name, or a new one the pointer can hit.
    GameObject Target(string name, bool is3d)
    {
        GameObject obj = PlayerLoop.Objects.FirstOrDefault(o => o.name == name);
        if (obj == null)
        {
            obj = new GameObject(name);
            obj.AddComponent(is3d ? typeof(Collider) : typeof(Collider2D));
            // Registering it lets later snapshots report it.
            paths[obj] = name;
        }
        return obj;
    }

    void Call(string[] words)
    {
        string[] name = words[0].Split('.');
        // "InputSt01.OnBtn" calls the first component of that class found on PlayerLoop's objects.
        object target = name.Length == 1 ? manager
            : PlayerLoop.Objects.SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == name[0]);
        // "TextShow ev 0 true" gives 3 words and matches TextShow's three required parameters;
        // "TapBtnAction" alone matches because its one parameter is optional.
        MethodInfo method = target.GetType().GetMethods().First(m => m.Name == name[name.Length - 1]
            && m.GetParameters().Length >= words.Length - 1 && m.GetParameters().Count(p => !p.IsOptional) <= words.Length - 1);
        // "2" becomes int 2 and "true" becomes bool true; parameters with no word take their
        // default value.
        object[] args = method.GetParameters().Select((p, i) => i + 1 < words.Length
            ? Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Unwrapping lets Program print the method's own error message.
            throw e.InnerException;
        }
    }

    Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> state = new Dictionary<string, string>();
        foreach (KeyValuePair<GameObject, string> obj in paths)
        {
            // activeSelf ignores the parents, so a child of a hidden object still reads "shown".
            state[obj.Value] = obj.Key.activeSelf ? "shown" : "hidden";
            foreach (Behaviour part in obj.Key.GetComponents<Behaviour>())
            {
                state[obj.Value + " " + part.GetType().Name] = part.enabled ? "on" : "off";
                if (part is UILabel label)
                {
                    state[obj.Value + " text"] = label.text;
                }
            }
        }
        // The up-screen view name, the carried items and the loaded scene are added alongside the
        // objects.
        state["up screen"] = manager.up_screen.now_up;
        state["items"] = string.Join(", ", manager.item.item_state);
        state["scene"] = SceneManager.loaded;
        return state;
    }
}
