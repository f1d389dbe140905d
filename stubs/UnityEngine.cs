// Stand-in for the Unity engine; Object.Frame runs a frame of the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public static Vector3 up = new (0, 1, 0);
    public float x, y, z;

    public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator * (float d, Vector3 v) => new Vector3 (d * v.x, d * v.y, d * v.z);
}

public class Object
{
    internal static List<MonoBehaviour> behaviours = new ();
    static List<GameObject> destroyed = new ();

    /// <summary>
    /// Takes only a GameObject here; at the frame's end it just detaches the object and sends
    /// OnDestroy, where Unity removes the whole object.
    /// </summary>
    public static void Destroy (GameObject gameObject) => destroyed.Add (gameObject);

    public static void NewScene () => behaviours.Clear ();

    /// <summary>
    /// Update goes to every enabled behaviour even when its object is inactive, unlike Unity, which
    /// skips inactive objects.
    /// </summary>
    public static void Frame (float deltaTime)
    {
        Time.time += deltaTime;
        foreach (MonoBehaviour behaviour in behaviours.ToList ()) {
            if (behaviour.enabled) {
                behaviour.Send ("Update");
            }
        }
        foreach (GameObject gameObject in destroyed) {
            gameObject.transform.SetParent (null);
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour> ()) {
                if (behaviours.Remove (behaviour)) {
                    behaviour.Send ("OnDestroy");
                }
            }
        }
        destroyed.Clear ();
    }
}

public class GameObject : Object
{
    public string tag;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new ();

    public GameObject () => transform = AddComponent<Transform> ();

    public void SetActive (bool value) => activeSelf = value;

    public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

    public T AddComponent<T> () where T : Component, new ()
    {
        T component = new T { gameObject = this };
        components.Add (component);
        if (component is MonoBehaviour behaviour) {
            behaviours.Add (behaviour);
            behaviour.Send ("Awake");
        }
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T> () => gameObject.GetComponent<T> ();

    public bool CompareTag (string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;

    /// <summary>
    /// Only non-public methods are found, so a public Awake or Update is never called, unlike in
    /// Unity.
    /// </summary>
    internal void Send (string message) => GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (this, null);
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent { get; private set; }
    List<Transform> children = new ();

    public int childCount => children.Count;

    public Transform GetChild (int index) => children[index];

    public int GetSiblingIndex () => parent.children.IndexOf (this);

    public void SetParent (Transform parent)
    {
        this.parent?.children.Remove (this);
        this.parent = parent;
        parent?.children.Add (this);
    }

    public void SetSiblingIndex (int index)
    {
        parent.children.Remove (this);
        parent.children.Insert (Math.Min (index, parent.childCount), this);
    }
}

public static class Time
{
    public static float time;
}

public static class Debug
{
    public static void Log (object message) => Console.WriteLine (message);
}

public static class Random
{
    public static int Range (int min, int max) => System.Random.Shared.Next (min, max);
}

public class CanvasGroup : Component
{
    public bool blocksRaycasts;
}

public class AudioSource : Component
{
    public void Play () { }
}

public class ParticleSystem : Component
{
    public void Play () { }
}
