// Stand-in for NGUI's NGUITools: helpers to create child objects and toggle them.
using UnityEngine;

/// <summary>Child creation helpers; children keep their local transform and take the parent's layer.</summary>
public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        Attach(parent, go);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component, new()
    {
        return AddChild(parent).AddComponent<T>();
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    private static void Attach(GameObject parent, GameObject go)
    {
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
    }
}
