/*
 * Describes one scene by name and asset reference together with its music settings. It loads the
 * scene by name, either replacing the open scenes or adding to them. Both load paths hand async
 * operations to LoadingUI rather than waiting on them.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

[System.Serializable]
public class SceneObject
{
    [SerializeField]
    [ReadOnly]
    protected string _name;
    [SerializeField]
    [ReadOnly]
    protected Object _scene;
    [SerializeField]
    protected bool _playOnLoad;
    [SerializeField]
    protected AudioClip _music;
    public bool foldout;
    public string name
    {
        get { return _name; }
    }
    public Object scene
    {
        get { return _scene; }
    }
    public bool playOnLoad
    {
        get { return _playOnLoad; }
    }
    public AudioClip music
    {
        get { return _music; }
    }
    public void OnValidate()
    {
    }
    public virtual void LoadScene(bool async = false)
    {
        if (async)
        {
            AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_name);
            LoadingUI.LoadScene(operation);
            return;
        }
        // Single-mode loading unloads every scene already open; AddScene keeps them.
        UnityEngine.SceneManagement.SceneManager.LoadScene(_name);
    }
    public void AddScene(bool async = false)
    {
        if (async)
        {
            AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(_name, LoadSceneMode.Additive);
            LoadingUI.LoadScene(operation);
            return;
        }
        UnityEngine.SceneManagement.SceneManager.LoadScene(_name, LoadSceneMode.Additive);
    }
    /// <summary>
    /// Equality and the hash code are both by scene asset reference.
    /// </summary>
    public override bool Equals(object obj)
    {
        SceneObject o = obj as SceneObject;
        return o != null && _scene == o.scene; 
    }
    /// <summary>
    /// Entries with no asset all share hash 0 and compare equal, whatever their names.
    /// </summary>
    public override int GetHashCode()
    {
        return null == _scene ? 0 : _scene.GetHashCode();
    }
}
