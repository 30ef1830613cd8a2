/*
 * Wraps an Animator that drives tutorial animations, giving one method to set and one to reset
 * each of seven triggers by integer ID. The Animator must be passed to Initialize or assigned
 * through serialization before any trigger method runs. Setting and resetting pair up: a reset
 * clears a trigger that was set but not yet consumed by a transition.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class TutorialAnimator : MonoBehaviour
{
    protected AnimatorManager animManager = new AnimatorManager();

    [Serializable]
    public class AnimatorManager
    {
        /// <summary>
        /// Each trigger has a name field and an integer ID field; the methods in this class pass
        /// only the ID fields to the animator.
        /// </summary>
        public static string RightJoystick = "RightJoystick";
        public static int RightJoystickID = -1512135640;
        public static string LeftJoystick = "LeftJoystick";
        public static int LeftJoystickID = 2124317541;
        public static string Buttons = "Buttons";
        public static int ButtonsID = -1931363286;
        public static string Grenade = "Grenade";
        public static int GrenadeID = -1520575955;
        public static string Tap = "Tap";
        public static int TapID = -1206422364;
        public static string Sleep = "Sleep";
        public static int SleepID = -822940248;
        public static string Exit = "Exit";
        public static int ExitID = 876292912;
        //
        [SerializeField]
        protected Animator animator;
        //
        public void Initialize(Animator animator)
        {
            this.animator = animator;
        }
        //
        public void TriggerRightJoystick()
        {
            // A set trigger stays set until a transition consumes it or it is reset.
            animator.SetTrigger(RightJoystickID);
        }
        //
        public void UnsetRightJoystick()
        {
            // Clears the trigger, so a request that has not yet fired a transition is dropped.
            animator.ResetTrigger(RightJoystickID);
        }
        //
        public void TriggerLeftJoystick()
        {
            animator.SetTrigger(LeftJoystickID);
        }
        //
        public void UnsetLeftJoystick()
        {
            animator.ResetTrigger(LeftJoystickID);
        }
        //
        public void TriggerButtons()
        {
            animator.SetTrigger(ButtonsID);
        }
        //
        public void UnsetButtons()
        {
            animator.ResetTrigger(ButtonsID);
        }
        //
        public void TriggerGrenade()
        {
            animator.SetTrigger(GrenadeID);
        }
        //
        public void UnsetGrenade()
        {
            animator.ResetTrigger(GrenadeID);
        }
        //
        public void TriggerTap()
        {
            animator.SetTrigger(TapID);
        }
        //
        public void UnsetTap()
        {
            animator.ResetTrigger(TapID);
        }
        //
        public void TriggerSleep()
        {
            animator.SetTrigger(SleepID);
        }
        //
        public void UnsetSleep()
        {
            animator.ResetTrigger(SleepID);
        }
        //
        public void TriggerExit()
        {
            animator.SetTrigger(ExitID);
        }
        //
        public void UnsetExit()
        {
            animator.ResetTrigger(ExitID);
        }
    }
}
