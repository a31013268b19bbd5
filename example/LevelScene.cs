/*
 * Builds one level's scene in memory from bare GameObjects, wires their fields the way the
 * inspector would, then turns text commands into the frames, button calls and physics messages a
 * player would cause. The constructor empties the engine's scene, fills it, runs one zero-second
 * frame so each active script gets Start, and settles the rocks into the field. Run parses each
 * command, drives Engine frames or reflection calls, and returns Status, which reads GameManager,
 * Preferences and the panels recorded by Panel. Lookups by name or type go through
 * FindObjectsOfType, so they see only objects active in the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a level as its scene would, with plain objects (no art) wired as the
/// inspector would, and plays the player's taps and the tractor's contacts from typed commands.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// Order matters: the placed tools, the tractor's attachments and their animators are all built
    /// from this array, so one index names the same tool in Placed_Attachments, Attachments and
    /// TractorAttachments, and Navigation_Targets holds it one place later.
    /// </summary>
    private static readonly string[] Tools = { "Digger", "Plough", "Seeder", "WaterTank", "Harvester" };

    private readonly GameControl control;
    private readonly GameObject vehicle;
    private readonly GameObject field;
    private readonly Text warningText;
    private readonly List<GameObject> panels = new List<GameObject>();
    private readonly List<GameObject> rocksInField = new List<GameObject>();

    /// <summary>
    /// Sets the level as the level menu would, empties the scene and builds the level's own, then
    /// runs its first frame; the rocks then land in the field, as the physics would.
    /// </summary>
    public LevelScene(int level)
    {
        // Clearing drops the objects and waiting coroutines of any earlier scene, so a new
        // LevelScene in the same process starts from nothing; timeScale is reset because Frame
        // scales every delta by it.
        Engine.Clear();
        Time.timeScale = 1f;
        // Set before anything runs, so scripts that read GameManager or Preferences.Level in their
        // first Start already see this level.
        GameManager.Instance.CurrentLevel = level;

        // The field gets a collider, so Named can find it, and it is first in Navigation_Targets.
        field = Place("PloughField", "PloughField", null);
        // The tools sit at the root and are active from the start, so "enter Digger" and the like
        // find them by name.
        GameObject[] placed = Tools.Select(tool => Place(tool, "Untagged", null)).ToArray();
        GameObject navigation = new GameObject("Navigation");
        navigation.AddComponent<SmoothLookAt>();
        GameObject camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<RCCCarCamera>();

        // The six level roots start inactive: their children are neither found nor started by
        // Frame until some script activates a root, and their panels stay out of the shown list
        // until then.
        GameObject[] levels = new GameObject[6];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = new GameObject("Level_" + (i + 1));
            levels[i].SetActive(false);
        }

        GameTutorial tutorial = Child("Tutorial", levels[0]).AddComponent<GameTutorial>();
        tutorial.MsgPanel = Panel("MsgPanel", levels[0]);
        tutorial.Inst = Enumerable.Range(1, 5).Select(i => Panel("Inst" + i, levels[0])).ToArray();

        // Three rocks, all under Level_2; the constructor's last loop finds them only if that root
        // is active after the first frame.
        for (int i = 0; i < 3; i++)
        {
            Place("Rock", "Rock", levels[1]).AddComponent<RockCheck>();
        }

        // GameControl's goal is each crop's count less a slack of 10, 10, 50 and 150: 10 more of
        // each leaves work to do.
        string[] crops = { "plower", "Seeds", "WaterCrop", "wheat" };
        int[] slack = { 10, 10, 50, 150 };
        for (int i = 0; i < crops.Length; i++)
        {
            // Counts built: 20 plower under Level_3, 20 Seeds under Level_4, 60 WaterCrop under
            // Level_5 and 160 wheat under Level_6, each tagged with its own name.
            for (int n = 0; n < slack[i] + 10; n++)
            {
                GameObject crop = Place(crops[i], crops[i], levels[i + 2]);
                // Only Seeds, WaterCrop and wheat objects get a MeshRenderer, and it starts
                // disabled; plower objects have none.
                if (i > 0)
                {
                    crop.AddComponent<MeshRenderer>().enabled = false;
                }
            }
        }

        vehicle = new GameObject("Vehicle");
        TractorControl tractor = vehicle.AddComponent<TractorControl>();
        tractor.Detach_Btn = Panel("Detach_Btn", null);
        tractor.Attachment_Btn = Panel("Attachment_Btn", null);
        GameObject warning = Panel("Warning", null);
        warningText = warning.AddComponent<Text>();
        // The attachments are children of the vehicle and start inactive, each with its own
        // Animator, so while hidden those animators are not found by FindObjectsOfType either.
        tractor.Attachments = Tools.Select(tool => Child("Tractor_" + tool, vehicle)).ToArray();
        tractor.TractorAttachments = tractor.Attachments.Select(a => a.AddComponent<Animator>()).ToArray();
        foreach (GameObject attachment in tractor.Attachments)
        {
            attachment.SetActive(false);
        }
        tractor.Placed_Attachments = placed;
        // This renderer is what Status reads for arrow: disabled gives "off".
        tractor.Navigation = navigation.AddComponent<MeshRenderer>();
        tractor.Back = vehicle.AddComponent<BoxCollider>();
        tractor.Front = vehicle.AddComponent<SphereCollider>();
        // One Warning panel is shared by TractorControl and UtilityControl, and its Text is kept
        // in warningText so Status can report the message while the panel is shown.
        tractor.Warning = warning;
        UtilityControl utility = vehicle.AddComponent<UtilityControl>();
        utility.Warning = warning;
        utility.Warning_Text = warningText;
        utility.Particle_Utility = Panel("Particle_Utility", null);

        // Tagged GC so FindGameObjectWithTag("GC") returns this object while it is active.
        GameObject gc = new GameObject("GameControl");
        gc.tag = "GC";
        control = gc.AddComponent<GameControl>();
        control.Instruction = Panel("Instruction", null);
        control.CountDown = Panel("CountDown", null);
        // CountDown is the only panel shown before the first frame, so the opening status line
        // lists it unless a Start hides it.
        control.CountDown.SetActive(true);
        control.LevelSFX = Panel("LevelSFX", null);
        control.LevelComplete = Panel("LevelComplete", null);
        control.FinalComplete = Panel("FinalComplete", null);
        control.GameOver = Panel("GameOver", null);
        control.Level_1 = levels[0];
        control.Level_2 = levels[1];
        control.Level_3 = levels[2];
        control.Level_4 = levels[3];
        control.Level_5 = levels[4];
        control.Level_6 = levels[5];
        control.Navigation = navigation;
        // Index 0 is the field's transform and indexes 1 to 5 follow Tools, so
        // Navigation_Targets[3] is the Seeder.
        control.Navigation_Targets = new[] { field }.Concat(placed).Select(o => o.transform).ToArray();
        control.Vehicle = vehicle;
        gc.AddComponent<ReportAnalytics>();
        gc.AddComponent<ObjectResetter>().Vehicle = vehicle;

        // A zero-second frame: Start runs on each active script, including ones that a Start
        // activates, then Update with deltaTime 0; coroutines begun in this frame wait for the
        // next one.
        Engine.Frame(0f);
        // Named sees only active objects, so the rocks land in rocksInField only when Level_2 is
        // active after that frame; in any other level the list stays empty and rocks-out does
        // nothing.
        foreach (Collider rock in Named("Rock"))
        {
            // Each rock's scripts get OnCollisionEnter with the field as the other object.
            rock.gameObject.SendMessage("OnCollisionEnter", new Collision(field));
            rocksInField.Add(rock.gameObject);
        }
    }

    /// <summary>
    /// Plays one command and gives the status line after it.
    /// </summary>
    public string Run(string line)
    {
        // RemoveEmptyEntries lets extra spaces pass; an empty line gives no words, FirstOrDefault
        // returns null and the default case answers "unknown".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Whole tenths of a second: "wait 2.5" runs 25 frames of 0.1 s and "wait 0.04"
                    // rounds to none; a missing or non-numeric time throws FormatException and
                    // gives "unknown".
                    for (int frames = (int)Math.Round(double.Parse(name, CultureInfo.InvariantCulture) * 10); frames > 0; frames--)
                    {
                        Engine.Frame(0.1f);
                    }
                    break;
                case "tap":
                    Tap(name, words.Length > 2 ? words[2] : null);
                    break;
                case "enter":
                    // The contacts are chosen and listed before any message is sent, in scene
                    // order: "enter plower 6" gives the first six active plowers one
                    // OnTriggerEnter and one OnTriggerStay each. A count above the matches takes
                    // them all; no match sends nothing.
                    foreach (Collider contact in Named(name).Take(words.Length > 2 ? int.Parse(words[2]) : 1).ToList())
                    {
                        vehicle.SendMessage("OnTriggerEnter", contact);
                        vehicle.SendMessage("OnTriggerStay", contact);
                    }
                    break;
                case "exit":
                    // Only the first active match gets OnTriggerExit.
                    foreach (Collider contact in Named(name).Take(1))
                    {
                        vehicle.SendMessage("OnTriggerExit", contact);
                    }
                    break;
                case "rocks-out":
                    // The ToList copy lets the loop remove from rocksInField while walking it;
                    // removing from the list being enumerated would throw. "rocks-out 3" takes
                    // rocks in the order they were added.
                    foreach (GameObject rock in rocksInField.Take(int.Parse(name)).ToList())
                    {
                        rock.SendMessage("OnCollisionExit", new Collision(field));
                        rocksInField.Remove(rock);
                    }
                    break;
                case "pause":
                case "resume":
                    // Goes to every active object, with true for pause and false for resume.
                    SendToAll("OnApplicationPause", words[0] == "pause");
                    break;
                default:
                    return "unknown: " + line;
            }
        }
        catch (FormatException)
        {
            // This also covers an unparseable tap argument and a FormatException thrown inside a
            // tapped method; any other exception reaches the caller.
            return "unknown: " + line;
        }
        return Status();
    }

    /// <summary>
    /// The app quits at the end of the input.
    /// </summary>
    public void Quit()
    {
        SendToAll("OnApplicationQuit", null);
    }

    public string Status()
    {
        GameManager game = GameManager.Instance;
        Transform target = control.Navigation.GetComponent<SmoothLookAt>().target;
        // Three cases: "off" when the navigation renderer is disabled, "none" when it shows with
        // no target, otherwise the target object's name, such as "PloughField".
        string arrow = !control.Navigation.GetComponent<MeshRenderer>().enabled ? "off" : target == null ? "none" : target.gameObject.name;
        // Invariant culture prints time with one decimal and a point, e.g. time=12.3; a null
        // GameStatus or Attachments prints "none". shown lists the recorded panels in creation
        // order, only those active in the hierarchy, so MsgPanel and the Inst panels appear only
        // while Level_1 is active too.
        string status = string.Format(CultureInfo.InvariantCulture,
            "time={0:0.0} status={1} objectives={2} count={3} rocks={4} unlock={5} tool={6} coupled={7} on={8} arrow={9} shown={10} vehicle={11}",
            control.LevelTime, game.GameStatus ?? "none", game.Objectives, game.Obj_Count, game.RockCount,
            Preferences.Instance.LevelUnlock, game.Attachments ?? "none", game.Attach_Object, game.ActivateAttachment, arrow,
            string.Join(",", panels.Where(p => p.activeInHierarchy).Select(p => p.name)), vehicle.activeSelf ? "on" : "off");
        // warning= comes last and only while the warning panel is shown; its text is whatever a
        // script last set.
        if (warningText.gameObject.activeInHierarchy)
        {
            status += " warning=" + warningText.text;
        }
        return status;
    }

    /// <summary>
    /// A button press: the public method of that name on each script in the scene that has it.
    /// </summary>
    private static void Tap(string methodName, string value)
    {
        // Each script on an active object is tried in turn, so two scripts declaring the same
        // method are both called.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly limits the match to methods the script's own class declares, so
            // inherited members such as StartCoroutine or GetComponent are never tapped; private
            // methods are not matched either.
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Only the first parameter is filled: the third word is converted to its type with
                // invariant culture, so "2.5" for a float parameter becomes 2.5f.
                object[] arguments = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                // DoNotWrapExceptions makes the method's own exception arrive as itself rather
                // than inside TargetInvocationException, so Run's FormatException catch can see
                // it.
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    private static void SendToAll(string message, object value)
    {
        // Every GameObject gets exactly one Transform when built, so each active object receives
        // the message once, on all its scripts.
        foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            transform.gameObject.SendMessage(message, value);
        }
    }

    /// <summary>
    /// The contacts of the active objects of that name.
    /// </summary>
    private static IEnumerable<Collider> Named(string name)
    {
        // Results follow creation order; a collider's own enabled flag is not checked, only its
        // object's activity.
        return UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.gameObject.name == name);
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // A null parent makes a root object, active unless switched off.
        child.transform.parent = parent == null ? null : parent.transform;
        return child;
    }

    private static GameObject Place(string name, string tag, GameObject parent)
    {
        GameObject placed = Child(name, parent);
        placed.tag = tag;
        // The BoxCollider is what Named matches on, so every placed object can be entered by name.
        placed.AddComponent<BoxCollider>();
        return placed;
    }

    /// <summary>
    /// A UI object, hidden until a script shows it; the status line names those shown.
    /// </summary>
    private GameObject Panel(string name, GameObject parent)
    {
        // Panels start hidden and are recorded in creation order, the order the shown field uses.
        GameObject panel = Child(name, parent);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }
}
