/*
 * Runs a list of State objects from a singleton component, and skips every pass while pause is
 * set. Each frame it calls each state's Update and Condition, FixedUpdate on physics steps, and
 * LateUpdate afterwards. Add calls a state's Enter before listing it, and Remove calls Exit before
 * unlisting it. The conditional overloads return their condition, not whether the state was
 * actually added.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingletonStateMachine<T> : Singleton<T> where T : Component
{
    [HideInInspector]
    public bool pause;
    [HideInInspector]
    public bool allowDuplicateStates;
    [Header("States")]
    [NameOnly]
    [SerializeField]
    private List<State> state = new List<State>();
    public int Count
    {
        get { return state.Count; }
    }
    protected virtual void Update()
    {
        if (pause)
        {
            return;
        }
        // Count is read on each pass, so a state added by a Condition call is updated later in the
        // same loop.
        for (int i = 0; i < Count; i++)
        {
            state[i].Update();
            state[i].Condition();
        }
    }
    protected virtual void FixedUpdate()
    {
        if (pause)
        {
            return;
        }
        for (int i = 0; i < Count; i++)
        {
            state[i].FixedUpdate();
        }
    }
    protected virtual void LateUpdate()
    {
        if (pause)
        {
            return;
        }
        for (int i = 0; i < Count; i++)
        {
            state[i].LateUpdate();
        }
    }
    #region Add
    public bool Add(State state, bool condition, System.Action action)
    {
        if (condition)
        {
            Add(state, action);
            return true;
        }
        return false;
    }
    /// <summary>
    /// The new state is entered before the old one exits, so Enter may run while the state being
    /// replaced is still listed.
    /// </summary>
    public bool Add(State state, State remove, bool condition)
    {
        if (condition)
        {
            Add(state);
            Remove(remove);
            return true;
        }
        return false;
    }
    public void Add(State state, State remove)
    {
        Add(state);
        Remove(remove);
    }
    public bool Add(State state, bool condition)
    {
        if (condition)
        {
            Add(state);
            return true;
        }
        return false;
    }
    public void Add(State state, System.Action action)
    {
        Add(state);
        if (action != null)
        {
            action();
        }
    }
    public void Add(State state)
    {
        if (state == null)
        {
            return;
        }
        // Duplicates are found with List.Contains, so State's own equality decides what counts as
        // the same state.
        if (!allowDuplicateStates && this.state.Contains(state))
        {
            return;
        }
        state.Enter();
        this.state.Add(state);
    }
    #endregion Add
    #region Remove
    public void Remove(State state, bool condition, System.Action action)
    {
        if (condition)
        {
            Remove(state, action);
        }
    }
    public void Remove(State state, bool condition)
    {
        if (condition)
        {
            Remove(state);
        }
    }
    public void Remove(State state, System.Action action)
    {
        Remove(state);
        if (action != null)
        {
            action();
        }
    }
    public void Remove(State state)
    {
        if (state == null || !this.state.Contains(state))
        {
            return;
        }
        state.Exit();
        this.state.Remove(state);
    }
    #endregion Remove
    public void Clear()
    {
        // Walks backwards so that each Remove, which calls Exit, shrinks the list without shifting
        // the entries still to be visited.
        for (int i = Count - 1; i >= 0; i--)
        {
            Remove(state[i]);
        }
    }
    public bool Running(State state)
    {
        return this.state.Contains(state);
    }
}
