using UnityEngine;

/// <summary>
/// Base of every screen; Unity's messages call the screens' own steps.
/// </summary>
public class SceneViewer : MonoBehaviour
{
    void Awake() { _OnAwake(); }
    void OnEnable() { _OnEnable(); }
    void Start() { _OnStart(); }
    void OnDisable() { _OnDisable(); }
    void OnDestroy() { _OnDestroy(); }

    protected virtual void _OnAwake() { }
    protected virtual void _OnEnable() { }
    protected virtual void _OnStart() { }
    protected virtual void _OnDisable() { }
    protected virtual void _OnDestroy() { }

    public void OnBack()
    {
        OnClose();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
