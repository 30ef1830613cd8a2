/*
 * Runs the tutorial as a chain of steps: fire button, left joystick, weapon buttons, grenade, then
 * a ready screen. Each Initialize method saves the element's sibling index, moves it just below
 * the skip button in draw order and queues its End method on nextAction. The skip button's Skip
 * call then runs that End method. It restores the index and fires the next animator trigger. Go
 * sets Game.tutorial and loads the arena.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : TutorialAnimator {
	public delegate void NextAction();
	public NextAction nextAction;

	/// <summary>
	/// Original sibling positions of the currently highlighted element or elements, restored by the
	/// matching End method.
	/// </summary>
	private int[] index;
	/// <summary>
	/// Stops a repeated Initialize call from overwriting the saved indices or adding the End
	/// handler a second time.
	/// </summary>
	private bool initialize;

	[Header("Utility")]
	[SerializeField] private Text message1;
	[SerializeField] private Text message2;
	[SerializeField] private RectTransform panelOverlay;
	[SerializeField] private ButtonUI skipButton;
	[Header("Elements")]
	[SerializeField] private RectTransform fireButton;
	[SerializeField] private RectTransform leftJoystick;
	[SerializeField] private RectTransform[] buttons;
	[SerializeField] private RectTransform grenade;

	private void Awake() {
		animManager.Initialize(GetComponent<Animator>());
	}

	private void OnEnable() {
		message1.gameObject.SetActive(true);
		panelOverlay.gameObject.SetActive(true);
		// Subscribing here and unsubscribing in OnDisable keeps repeated enables from stacking
		// Skip handlers.
		skipButton.up += Skip;
		animManager.TriggerRightJoystick();
	}

	private void OnDisable() {
		skipButton.up -= Skip;
	}

	public void ShowTapMessage() {
		if(message2.gameObject.activeSelf) {
			return;
		}

		// The early return above keeps the tap animation from being triggered again while the
		// message is already showing.
		message2.gameObject.SetActive(true);
		animManager.TriggerTap();
	}

	public void HideTapMessage() {
		animManager.TriggerSleep();
		message2.gameObject.SetActive(false);
	}

	private void Skip() {
		if(null != nextAction) {
			nextAction();
		}
	}

	public void InitializeFireButton() {
		if(initialize) {
			return;
		}

		index = new int[] { fireButton.GetSiblingIndex() };
		// For example, with fireButton at index 2 and skip at 7, the button moves to 6, the
		// siblings after it shift down, and skip stays at 7, directly after the button.
		fireButton.SetSiblingIndex(skipButton.transform.GetSiblingIndex() - 1);
		message1.text = "Tap to Shoot";
		nextAction += EndFireButton;
		initialize = true;
	}

	public void EndFireButton() {
		nextAction -= EndFireButton;
		HideTapMessage();
		fireButton.SetSiblingIndex(index[0]);
		animManager.TriggerLeftJoystick();
		initialize = false;
	}

	public void InitializeLeftJoystick() {
		if(initialize) {
			return;
		}

		index = new int[] { leftJoystick.GetSiblingIndex() };
		leftJoystick.SetSiblingIndex(skipButton.transform.GetSiblingIndex() - 1);
		message1.text = "Move";
		nextAction += EndLeftJoystick;
		initialize = true;
	}

	public void EndLeftJoystick() {
		nextAction -= EndLeftJoystick;
		HideTapMessage();
		leftJoystick.SetSiblingIndex(index[0]);
		animManager.TriggerButtons();
		initialize = false;
	}

	public void InitializeButtons() {
		// The text is set before the guard, so a repeated call resets it to the first message.
		message1.text = "Tap to select your weapon";
		if(initialize) {
			return;
		}

		index = new int[buttons.Length];
		for(int i = 0; i < index.Length; i++) {
			index[i] = buttons[i].GetSiblingIndex();
			buttons[i].SetSiblingIndex(skipButton.transform.GetSiblingIndex() - 1);
		}

		nextAction += EndButtons;
		initialize = true;
	}

	public void SetButtonText2() {
		message1.text = "Some weapons have infinite ammo";
	}

	public void SetButtonText3() {
		message1.text = "Some are close combat";
	}

	public void EndButtons() {
		nextAction -= EndButtons;

		// Restores the buttons in the reverse of the order they were moved.
		for(int i = index.Length - 1; i >= 0; i--) {
			buttons[i].SetSiblingIndex(index[i]);
		}

		HideTapMessage();
		animManager.TriggerGrenade();
		initialize = false;
	}

	public void InitializeGrenade() {
		if(initialize) {
			return;
		}

		index = new int[] { grenade.GetSiblingIndex() };
		grenade.SetSiblingIndex(skipButton.transform.GetSiblingIndex() - 1);
		message1.text = "Tap to throw a grenade!";
		nextAction += EndGrenade;
		initialize = true;
	}

	public void EndGrenade() {
		nextAction -= EndGrenade;
		grenade.SetSiblingIndex(index[0]);
		animManager.TriggerExit();
		// The grenade step does not hide the tap message itself. Ready shows it again and queues
		// Go as the next skip action.
		Ready();
		initialize = false;
	}

	public void Ready() {
		message1.text = "You're ready to go";
		ShowTapMessage();
		nextAction += Go;
	}

	public void Go() {
		nextAction -= Go;
		// The flag is set before the scene load so the next scene can read it.
		Game.tutorial = true;
		SceneManager.Load("Arena 1", true);
	}
}
