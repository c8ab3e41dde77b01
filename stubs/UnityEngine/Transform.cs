// Stand-in for the Unity engine's Transform: a position in the scene and a place in the hierarchy.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    private readonly List<Transform> children = new List<Transform>();
    private Transform parent;

    public Vector3 position;

    public int childCount
    {
        get { return children.Count; }
    }

    public Transform GetChild(int index)
    {
        return children[index];
    }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }
}
