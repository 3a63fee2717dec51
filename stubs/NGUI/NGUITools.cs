// Stand-in for NGUI's NGUITools: adds a prefab's copy as a child.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }
}
