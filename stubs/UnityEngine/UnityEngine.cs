// A stand-in for the Unity engine: only the members that the game's scripts and its start call.
// No rendering and no physics step: components hold what the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // A copy of the whole object and of each component, in the loaded scene.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = original.components.Select(c => c.Copy(copy)).ToList();
        copy.transform.position = position;
        Host.objects.Add(copy);
        return copy;
    }

    // The matching component of a copy of the whole object.
    public static T Instantiate<T>(T original) where T : Component => (T)Instantiate(original.gameObject, original.transform.position, Quaternion.identity).components[original.gameObject.components.IndexOf(original)];
    public static T FindObjectOfType<T>() where T : Component => Host.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    internal List<Component> components = new();
    internal bool kept;

    // A prefab is an asset: it stays outside every scene until Instantiate copies it in.
    public GameObject(string name = "New Game Object", bool prefab = false)
    {
        this.name = name;
        AddComponent<Transform>();
        if (!prefab){
            Host.objects.Add(this);
        }
    }

    public Transform transform => (Transform)components[0];

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    // Of this object and all hung below it through Transform.parent.
    public T[] GetComponentsInChildren<T>() => Host.objects.Where(o => o.IsUnder(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
    internal bool IsUnder(Transform top) => transform == top || transform.parent?.gameObject.IsUnder(top) == true;

    // Calls the method, private or not, on each behaviour.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()){
            behaviour.Call(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    internal virtual Component Copy(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class MonoBehaviour : Component
{
    internal void Call(string methodName, object value = null)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class Renderer : Component
{
    public Material sharedMaterial = new();
    public bool enabled = true;
    private Material ownMaterial;

    // Its own copy of the shared material, made on first use.
    public Material material => ownMaterial ??= new Material { color = sharedMaterial.color };

    internal override Component Copy(GameObject owner)
    {
        Renderer copy = (Renderer)base.Copy(owner);
        copy.ownMaterial = null;
        return copy;
    }
}

public class LineRenderer : Renderer
{
    private Vector3 start, end;

    public void SetPosition(int index, Vector3 position)
    {
        if (index == 0){
            start = position;
        }else{
            end = position;
        }
    }

    public Vector3 GetPosition(int index) => index == 0 ? start : end;
}

public class Material
{
    public Color color = Color.white;
}

public class Rigidbody : Component
{
}

public class Collider : Component
{
}

public class ConstantForce : Component
{
    public Vector3 force;
}

public class Joint : Component
{
    public Rigidbody connectedBody;
    public Vector3 anchor;
}

public class FixedJoint : Joint
{
}

// Free first: a new joint is free.
public enum ConfigurableJointMotion { Free, Locked }

public class ConfigurableJoint : Joint
{
    public ConfigurableJointMotion xMotion, yMotion, zMotion;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new(0, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public record struct Color(float r, float g, float b)
{
    public static Color black => new(0, 0, 0);
    public static Color white => new(1, 1, 1);
    public static Color gray => new(0.5f, 0.5f, 0.5f);
}

public static class Random
{
    private static System.Random random = new();

    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int min, int max) => random.Next(min, max);
    // Both ends can come up.
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
}

public static class Mathf
{
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Time
{
    public static float deltaTime;
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit() => hasQuit = true;
}

// The host's side: the scenes in build order, the loaded objects, the frame.
public static class Host
{
    public static (string name, Action build)[] scenes;
    public static readonly List<GameObject> objects = new();
    private static readonly HashSet<MonoBehaviour> started = new();

    // Forgets what was played; loads the first scene.
    public static void Start(params (string name, Action build)[] buildScenes)
    {
        objects.Clear();
        Application.hasQuit = false;
        scenes = buildScenes;
        SceneManager.LoadScene(0);
    }

    // Start for each behaviour not yet started, then Update on each still in the scene.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (MonoBehaviour behaviour in behaviours){
            if (started.Add(behaviour)){
                behaviour.Call("Start");
            }
        }
        foreach (MonoBehaviour behaviour in behaviours){
            if (objects.Contains(behaviour.gameObject)){
                behaviour.Call("Update");
            }
        }
    }
}
