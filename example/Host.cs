// The host's part, which the Unity player and Vuforia's camera would play: builds the objects that the
// scenes hold (empty placeholders for models, logo and buttons, a blank clip for the shutter sound), runs
// frames, and turns typed commands into taps, swipes and tracking events.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Vuforia;

public class Host
{
    /// <summary>
    /// A power of two, so frame times add up exactly in float: "wait 1" runs 64 frames and "wait
    /// 0.1" runs ceil(6.4) = 7.
    /// </summary>
    public const float FrameTime = 1f / 64;

    /// <summary>
    /// The latest Host built. The events are static and the static constructor subscribes to them
    /// only once per run, so its handlers reach whichever host is current through this field.
    /// </summary>
    static Host current;
    public bool quit;
    string scene = "Loading";

    static Host()
    {
        SceneManager.sceneLoaded += name => current.Open(name);
        Application.quitting += () => current.quit = true;
    }

    /// <summary>Builds the loading scene and runs its first frame, which starts loading "LanteRix".</summary>
    public Host()
    {
        // Set first so that scene events raised from here on reach this host; Player.Reset then
        // drops every object, routine and pending load left by an earlier host.
        current = this;
        Player.Reset();
        new GameObject("LoadingScreen").AddComponent<StartScene>();
        Player.Frame(FrameTime);
    }

    /// <summary>
    /// Called through sceneLoaded after the player has destroyed the old scene's roots. It records
    /// the name for Screen and builds objects for "LanteRix" only.
    /// </summary>
    void Open(string name)
    {
        scene = name;
        if (name != "LanteRix")
        {
            return;
        }
        Transform parent = Child(new GameObject("ARCamera"), "ModelParent").transform;
        var prefabs = new GameObject("Prefabs");
        // Inactive, so nothing under it is active in the hierarchy: its models get no Start or
        // Update, FindObjectOfType misses them, and Screen leaves them out.
        prefabs.SetActive(false);
        string[] names = { "1_jiewangbuyu", "2_xunyangshengchu", "3_shikeshuqi", "4_hunjiazhidu", "5_zhaoxingliyue", "6_zhidinglifa", "7_yilongjiguan" };
        // Each of targets 1 to 7 takes names[n - 1] as its prefab, so n = 1 gets "1_jiewangbuyu";
        // all of them share the camera's ModelParent.
        for (int n = 1; n <= 7; n++)
        {
            var handler = Target(n).AddComponent<MyTrackableEventHandler>();
            handler.prefab = Child(prefabs, names[n - 1]);
            handler.parent = parent;
        }
        // Targets 8 and 9 take MyTrackableEventHandler1 with fixed found settings; model 9 puts
        // its Water under "5_zhaoxingliyue" rather than under its own name.
        Target(8, Model(prefabs, "8_famingbagua", "8_famingbagua", 0.3f), parent, 0.4f);
        Target(9, Model(prefabs, "9_model", "5_zhaoxingliyue", 0.2f), parent, 0.35f);

        var canvas = new GameObject("Canvas");
        UI ui = canvas.AddComponent<UI>();
        // One clip serves both UI.paizhao and the canvas's AudioSource; its 0.3 length is how long
        // Screen reports "Playing paizhao" after the source plays.
        canvas.AddComponent<AudioSource>().clip = ui.paizhao = new AudioClip { name = "paizhao", length = 0.3f };
        ui.logo = Child(canvas, "Logo");
        ui.logo.SetActive(false);
        ui.exit = Child(canvas, "Exit");
        ui.captureScreenShot = Child(canvas, "CaptureScreenShot");
        SliceControl stripA = Child(canvas, "StripA").AddComponent<SliceControl>();
        stripA.pointOfTime1 = -1920;
        stripA.pointOfTime2 = -3840;
        SliceControl1 stripB = Child(canvas, "StripB").AddComponent<SliceControl1>();
        stripB.numbers = new float[] { 0, -1920, -3840, -5760 };
        stripB.turnWidth = 600;
        stripB.moveSpeed = 3000;
    }

    /// <summary>
    /// The parent setter keeps local values, so a new child sits at the local origin with no
    /// rotation and unit scale.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The name "ImageTarget" + n is what Tracked looks up for "show" and "hide".
    /// </summary>
    static GameObject Target(int n)
    {
        var target = new GameObject("ImageTarget" + n);
        target.AddComponent<TrackableBehaviour>();
        return target;
    }

    static void Target(int n, GameObject prefab, Transform parent, float foundScale)
    {
        var handler = Target(n).AddComponent<MyTrackableEventHandler1>();
        handler.prefab = prefab;
        handler.parent = parent;
        handler.foundPositionX = 0.02f;
        handler.foundRotationY = 180;
        handler.foundScale = foundScale;
    }

    /// <summary>A model whose particles sit at the depths the zoom scripts read.</summary>
    static GameObject Model(GameObject holder, string name, string waterParent, float lostScale)
    {
        var model = Child(holder, name);
        var lost = model.AddComponent<TrackObject>();
        lost.lostPositionY = -0.12f;
        lost.lostPositionZ = 6;
        lost.lostRotationY = 180;
        lost.lostScale = lostScale;
        var particles = Child(model, "Particles");
        Child(particles, "BaGua").AddComponent<BaGuaScaleZoom>();
        Child(Child(particles, "Sky"), "Sun").AddComponent<SunScaleZoom>();
        var water = Child(Child(particles, waterParent), "Water");
        water.AddComponent<ParticleSystem>();
        water.AddComponent<WaterScaleZoom>();
        return model;
    }

    /// <summary>Carries out one command, runs its frames and returns the screen; an unknown one is skipped.</summary>
    public string Run(string line)
    {
        // Runs of spaces count as one, so "swipe  A  -1000" reads the same as "swipe A -1000".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        int frames = 1;
        // An empty or all-space line switches on "" and falls to default.
        switch (words.Length > 0 ? words[0] : "")
        {
            // Each case has a when guard. A failed guard, such as "show 12" with no ImageTarget12
            // or "swipe A" without a number, falls to default, so no frame runs and no screen is
            // printed.
            case "tap" when GameObject.FindObjectOfType<StartScene>() is StartScene start:
                start.SwitchScene();
                break;
            case "show" when Tracked(arg) is TrackableBehaviour target:
                target.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
                break;
            case "hide" when Tracked(arg) is TrackableBehaviour target:
                target.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
                break;
            // Press, move and release all happen before any frame runs. dynamic lets the same
            // method names be called on either strip class without a shared type.
            case "swipe" when words.Length == 3 && Strip(arg) is MonoBehaviour strip && Number(words[2]) is float x:
                ((dynamic)strip).RespondMouseDown();
                strip.transform.localPosition = new Vector3(x, 0, 0);
                ((dynamic)strip).RespondMouseUp();
                break;
            // At least one frame: 0.5 s gives 32 frames and 0 gives 1, while a negative or
            // unparsed value fails the guard.
            case "wait" when Number(arg) is float seconds && seconds >= 0:
                frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime));
                break;
            case "shot" when GameObject.FindObjectOfType<UI>() is UI ui:
                ui.TakeScreenShot();
                break;
            case "quit" when GameObject.FindObjectOfType<UI>() is UI ui:
                ui.Quti();
                break;
            default:
                return "Skipped: " + line + "\n";
        }
        // Every command that is carried out runs its frames before the screen is read, so any
        // timer or glide it starts has already moved.
        for (int i = 0; i < frames; i++)
        {
            Player.Frame(FrameTime);
        }
        return Screen();
    }

    static TrackableBehaviour Tracked(string n) =>
        GameObject.FindObjectsOfType<TrackableBehaviour>().FirstOrDefault(t => t.name == "ImageTarget" + n);

    static MonoBehaviour Strip(string name) =>
        name == "A" ? GameObject.FindObjectOfType<SliceControl>() : name == "B" ? GameObject.FindObjectOfType<SliceControl1>() : null;

    /// <summary>
    /// Invariant culture, so "-0.5" parses with a point whatever the machine's locale; a failed
    /// parse gives null, which no "is float" pattern matches.
    /// </summary>
    static float? Number(string s) =>
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : null;

    /// <summary>The scene's name, each active object's path with its local position, rotation and scale, and the sound.</summary>
    public string Screen()
    {
        var screen = new StringBuilder("Scene " + scene + "\n");
        // Roots come in the order they were made; destroyed objects are no longer in the list.
        foreach (GameObject root in Player.objects.Where(g => g.transform.parent == null))
        {
            Print(root.transform, "", screen);
        }
        // Sounds are listed after all object lines.
        foreach (AudioSource source in GameObject.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
        {
            screen.AppendLine("Playing " + source.clip.name);
        }
        return screen.ToString();
    }

    static void Print(Transform t, string path, StringBuilder screen)
    {
        // Only activeSelf is tested, because the recursion stops at an inactive object and so
        // hides its whole subtree.
        if (t.gameObject.activeSelf)
        {
            path += t.name;
            screen.AppendLine(path + " pos" + Show(t.localPosition) + " rot" + Show(t.localEulerAngles) + " scale" + Show(t.localScale));
            foreach (Transform child in t)
            {
                Print(child, path + "/", screen);
            }
        }
    }

    /// <summary>
    /// Up to four decimals with trailing zeros dropped, so 0.3f prints 0.3 and -746.875 stays
    /// -746.875.
    /// </summary>
    static string Show(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####}, {2:0.####})", v.x, v.y, v.z);
}
