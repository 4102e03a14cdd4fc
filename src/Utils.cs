using UnityEngine;

public static class Utils
{
    public static void SetActive(GameObject go, bool active)
    {
        go.SetActive(active);
    }

    /// <summary>
    /// An active copy of the prefab under parent, at local position zero.
    /// </summary>
    public static GameObject getInst(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        return go;
    }

    public static Material GetMaterial(string path)
    {
        return Resources.Load(path) as Material;
    }
}
