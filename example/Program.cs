// The start, the host's part: the two scenes, the frames, the player's actions as messages.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Length in seconds of every frame Act plays; a wait turns seconds into frames by dividing by
    /// it, so "wait 6" plays 300 frames.
    /// </summary>
    public const float Step = 0.02f;

    // The two scenes in build order; loads the title scene.
    public static void Start()
    {
        // Host.Start empties the loaded objects and clears the quit flag first, so each later
        // Start begins afresh from scene 0.
        Host.Start(("Title", Title), ("SampleScene", Sample));
    }

    /// <summary>
    /// Objects made without the prefab flag join Host.objects at once, in creation order, which
    /// sets the numbers Print shows and Act takes.
    /// </summary>
    static void Title()
    {
        new GameObject("Title").AddComponent<TransitionScript>();
        // Here, the Cancel key quits in every scene.
        GameObject persistent = new GameObject("Persistent");
        persistent.AddComponent<DontDestroy>();
        persistent.AddComponent<Exitor>();
    }

    static void Sample()
    {
        // Runs on every load of SampleScene, restart included, so the whole scene is built anew
        // each time.
        TreeBuilder tree = new GameObject("Tree").AddComponent<TreeBuilder>();
        tree.trunkPart = Part("Trunk", new Color(0.5f, 0.3f, 0.1f));
        tree.branchPart = Part("Branch", new Color(0.2f, 0.6f, 0.2f));

        GameObject webNode = new GameObject("WebNode", true);
        // The builder holds the prefab's WebNode; the components added below still land on that
        // prefab before any frame runs, so each copy carries them.
        new GameObject("WebBuilder").AddComponent<WebBuilder>().webNode = webNode.AddComponent<WebNode>();
        webNode.AddComponent<Rigidbody>();
        webNode.AddComponent<Collider>();
        webNode.AddComponent<ConfigurableJoint>();
        webNode.AddComponent<LineRenderer>();
        webNode.AddComponent<LineUpdater>();

        GameObject spider = new GameObject("Spider");
        spider.AddComponent<Rigidbody>();
        spider.AddComponent<ConstantForce>();
        spider.AddComponent<SpiderShaker>();

        GameObject restart = new GameObject("Restart");
        restart.AddComponent<Restarter>();
        restart.AddComponent<Renderer>();
    }

    // A tree piece prefab in a plain colour of its own.
    static GameObject Part(string name, Color color)
    {
        GameObject part = new GameObject(name, true);
        // The clone in Instantiate is shallow, so copies share this Material; Renderer.material
        // then gives each copy its own, starting from this colour.
        part.AddComponent<Renderer>().sharedMaterial.color = color;
        part.AddComponent<Rigidbody>();
        part.AddComponent<Collider>();
        part.AddComponent<TrunkWebbery>();
        return part;
    }

    // One action, then its frames; objects are numbered as printed.
    public static void Act(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm; a blank line leaves no words and
        // throws, which Main reports.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject Target(int word) => Host.objects[int.Parse(words[word])];
        int frames = 1;
        if (words[0] == "wait"){
            // Invariant culture, so the decimal point is a dot whatever the locale; "wait 4.9"
            // gives 4.9 / 0.02, rounded to 245 frames.
            frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
        }else if (words[0] == "cancel"){
            // The key counts as held only for the one frame after it; it is removed below.
            Input.axes["Cancel"] = 1;
        }else if (words[0] == "touch"){
            // A physics contact: the second object enters the first one's trigger.
            Target(1).SendMessage("OnTriggerEnter", Target(2).GetComponent<Collider>());
        }else{
            // Every behaviour on the target gets the message; an unknown word throws.
            Target(1).SendMessage(words[0] switch { "enter" => "OnMouseEnter", "exit" => "OnMouseExit", "down" => "OnMouseDown", _ => throw new FormatException("no such action") });
        }
        for (int i = 0; i < frames && !Application.hasQuit; i++){
            Host.Frame(Step);
        }
        Input.axes.Remove("Cancel");
    }

    /// <summary>
    /// At most two decimals, trailing zeros dropped: 1.456 prints as 1.46 and 2.0 as 2.
    /// </summary>
    static string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

    static void Print()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        for (int i = 0; i < Host.objects.Count; i++){
            GameObject o = Host.objects[i];
            string text = $"{i} {o.name} {Show(o.transform.position)}";
            if (o.GetComponent<Renderer>() is Renderer renderer){
                text += " colour " + renderer.material.color;
            }
            if (o.GetComponent<LineRenderer>() is LineRenderer line){
                text += line.enabled ? $" line {Show(line.GetPosition(0))} to {Show(line.GetPosition(1))}" : " line hidden";
            }
            foreach (Joint joint in o.GetComponents<Joint>()){
                text += " joint to " + Host.objects.IndexOf(joint.connectedBody.gameObject);
            }
            if (o.GetComponent<ConstantForce>() is ConstantForce force){
                text += " force " + Show(force.force);
            }
            Console.WriteLine(text);
        }
    }

    static void Main()
    {
        Start();
        Print();
        string line;
        // Stops at the end of input or once Application.Quit has been called.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null){
            try {
                Act(line);
                Print();
            } catch (Exception e) {
                // As in the engine's log: told, and play goes on.
                Console.WriteLine($"can't do \"{line}\": {e.Message}");
            }
        }
        if (Application.hasQuit){
            Console.WriteLine("Quit.");
        }
    }
}
