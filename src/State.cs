/// <summary>
/// A named set of callbacks run by a state machine. Any callback left unset does nothing. Only the
/// name is serialised, and two states are equal only when they are the same object.
/// </summary>
[System.Serializable]
public class State
{
    public string name;
    [System.NonSerialized]
    public System.Action onEnter;
    [System.NonSerialized]
    public System.Action onUpdate;
    [System.NonSerialized]
    public System.Action onCondition;
    [System.NonSerialized]
    public System.Action onFixedUpdate;
    [System.NonSerialized]
    public System.Action onLateUpdate;
    [System.NonSerialized]
    public System.Action onExit;
    [System.NonSerialized]
    public System.Action<bool> onPause;

    public State(string name)
    {
        this.name = name;
    }
    public void Enter()
    {
        if (onEnter != null)
        {
            onEnter();
        }
    }
    public void Update()
    {
        if (onUpdate != null)
        {
            onUpdate();
        }
    }
    public void Condition()
    {
        if (onCondition != null)
        {
            onCondition();
        }
    }
    public void FixedUpdate()
    {
        if (onFixedUpdate != null)
        {
            onFixedUpdate();
        }
    }
    public void LateUpdate()
    {
        if (onLateUpdate != null)
        {
            onLateUpdate();
        }
    }
    public void Exit()
    {
        if (onExit != null)
        {
            onExit();
        }
    }
    public void Pause(bool value)
    {
        if (onPause != null)
        {
            onPause(value);
        }
    }
}
