using System.Collections.Generic;
using UnityEngine;
using com.think.ResConst;

public class SceneManager
{
    public static readonly SceneManager Instance = new SceneManager();
    private readonly Dictionary<int, SceneViewer> viewers = new Dictionary<int, SceneViewer>();

    /// <summary>
    /// Opens the scene's prefab, found by its id, and keeps its viewer under that id.
    /// </summary>
    public T loadScene<T>(SceneEnum id) where T : SceneViewer
    {
        GameObject go = Object.Instantiate(Resources.Load(((int)id).ToString())) as GameObject;
        T viewer = go.GetComponent<T>();
        viewers[(int)id] = viewer;
        return viewer;
    }

    /// <summary>
    /// The open viewer under the id, or null; a closed screen is forgotten.
    /// </summary>
    public SceneViewer getSceneViewer(int id)
    {
        SceneViewer viewer;
        return viewers.TryGetValue(id, out viewer) && viewer ? viewer : null;
    }
}
