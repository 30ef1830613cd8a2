/*
 * Runs a list of State objects like the singleton machine, but as an ordinary component, one per
 * object, with its pause flag named stateMachineIsPaused. StateMachinePause both sets that flag
 * and passes it to every state, whereas setting the field directly only stops the updates. Clear
 * drops the states without calling Exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    [HideInInspector]
    public bool stateMachineIsPaused;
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
        if (stateMachineIsPaused)
        {
            return;
        }
        // Each state updates and then checks its Condition before the next state runs; because
        // Count is reread, a state added during the loop is reached in the same pass.
        for(int i = 0; i < Count; i++)
        {
            state[i].Update();
            state[i].Condition();
        }
    }
    protected virtual void FixedUpdate()
    {
        if (stateMachineIsPaused)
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
        if (stateMachineIsPaused)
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
        // With allowDuplicateStates off, a second Add of a listed state is ignored and Enter is
        // not called again.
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
        // Null or unlisted states are ignored. Otherwise Exit runs first, and List.Remove then
        // drops only the first matching entry, so duplicates need one call each.
        if (state == null || !this.state.Contains(state))
        {
            return;
        }
        state.Exit();
        this.state.Remove(state);
    }
    #endregion Remove
    public void StateMachinePause(bool value)
    {
        stateMachineIsPaused = value;
        for (int i = 0; i < Count; i++)
        {
            state[i].Pause(stateMachineIsPaused);
        }
    }
    public void Clear()
    {
        // States are dropped without Exit, unlike Remove; call Remove on each one if its Exit
        // logic must run.
        state.Clear();
    }
    public bool Running(State state)
    {
        return this.state.Contains(state);
    }
}
