/*
 * Concrete enemy component, adding nothing to the inherited state machine.
 */
using UnityEngine;

public class AI : AIStateMachine {
}
