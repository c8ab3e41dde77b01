// Stand-in for the Unity engine's GameObject: holds components and calls their messages as the engine does.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class GameObject : Object
{
    private readonly List<Component> components = new List<Component>();

    public Transform transform;

    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    /// <summary>
    /// Adds the component, runs its Awake, then its OnEnable when the object is active
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        Call(component, "Awake", null);
        if (activeSelf)
        {
            Call(component, "OnEnable", null);
        }
        return component;
    }

    public T GetComponent<T>() where T : Component
    {
        return (T)components.Find(component => component is T);
    }

    /// <summary>
    /// Runs OnEnable or OnDisable on the scripts when the state changes
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf != value)
        {
            activeSelf = value;
            SendMessage(value ? "OnEnable" : "OnDisable");
        }
    }

    /// <summary>
    /// Calls the method on each script that has it, private or not
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components.ToArray())
        {
            Call(component, methodName, value);
        }
    }

    private static void Call(Component component, string methodName, object value)
    {
        MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (component is MonoBehaviour && method != null)
        {
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
