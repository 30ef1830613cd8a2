/*
 * Drives the in-game HUD. It exposes the joystick, buttons, health slider and ammo UI to other
 * code, and writes score, monster, wave and throwable counts into labels. It also switches between
 * the main, pause and result panels. Pausing goes through Game.pause and the cursor lock, and can
 * be triggered by the pause and resume buttons or by the Pause key. SetWeapons must run before
 * SelectSlot or SetWeaponSlot, because it creates the slot manager and wires the three slot
 * buttons to the player's select methods, which OnDestroy later unhooks.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class GameplayUI : MonoBehaviour
{
    private Player player;
    private WeaponSlotManagerUI weaponSlotManager;
    private Dictionary<WeaponClass, WeaponSlotUI> weaponSlots;

    [Header("Settings")]
    [SerializeField]
    private Animator _animator;

    [Header("Gameplay")]
    [SerializeField]
    private Joystick _joystick;
    [SerializeField]
    private ButtonUI _fireButton;
    [SerializeField]
    private ButtonUI _throwableButton;
    [SerializeField]
    private ButtonUI pausebutton;
    [SerializeField]
    private ButtonUI resumeButton;
    [SerializeField]
    private Slider _playerHealthSlider;
    [SerializeField]
    private Image _HUD;

    /// <summary>
    /// Writes are dropped while the score label is hidden, so the label keeps its old text until a
    /// later write after it is shown again.
    /// </summary>
    public int Score
    {
        set {  
            if (!scoreLabel.gameObject.activeSelf) {
                return;
            }
            scoreLabel.text = string.Format("Score {0}", value);
        }
    }
    public int Monsters
    {
        // Same rule as Score: nothing is written while the monsters label is inactive.
        set {
            if (!monstersLabel.gameObject.activeSelf) {
                return;
            }
            monstersLabel.text = string.Format("Monsters {0}", value);
        }
    }

    [Header("Utility")]
    [SerializeField]
    private Text message;
    [SerializeField]
    private Text waveLabel;
    [SerializeField]
    [FormerlySerializedAs("killsLabel")]
    private Text scoreLabel;
    [SerializeField]
    private Text monstersLabel;
    [SerializeField]
    private Image waveEndlessImage;

    [Header("Weapons")]
    [SerializeField]
    private Text throwLabel;
    [SerializeField]
    private WeaponSlotUI rifleSlot;
    [SerializeField]
    private WeaponSlotUI handgunSlot;
    [SerializeField]
    private WeaponSlotUI meleeSlot;

    [Header("Panels / Scripts")]
    [SerializeField]
    private GameObject mainPanel;
    [SerializeField]
    private GameObject pausePanel;
    [SerializeField]
    private AmmoUI _ammoUI;
    [SerializeField]
    private ResultUI resultUI;

    public int ThrowLabel
    {
        set {
            throwLabel.text = value.ToString();
        }
    }
    public AmmoUI ammoUI
    {
        get {
            return _ammoUI;
        }
    }
    public ButtonUI fireButton
    {
        get {
            return _fireButton;
        }
    }
    public ButtonUI throwableButton
    {
        get {
            return _throwableButton;
        }
    }
    public Joystick joystick
    {
        get {
            return _joystick;
        }
    }
    public Slider playerHealthSlider
    {
        get {
            return _playerHealthSlider;
        }
    }
    
    private void OnEnable()
    {
        // The cursor is confined to the window while playing and freed while paused, and the
        // result panel starts hidden each time the HUD is enabled.
        Cursor.lockState = Game.pause ? CursorLockMode.None : CursorLockMode.Confined;
        resultUI.gameObject.SetActive(false);

        // The handlers are added here and removed in OnDisable, so each enable binds them once.
        pausebutton.up += Pause;
        resumeButton.up += Resume;
    }
    private void OnDisable()
    {
        pausebutton.up -= Pause;
        resumeButton.up -= Resume;
    }
    private void OnDestroy()
    {
        // Removes the bindings that SetWeapons added, using the player found there.
        rifleSlot.button.up -= player.SelectRifle;
        handgunSlot.button.up -= player.SelectHandgun;
        meleeSlot.button.up -= player.SelectMelee;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Pause)) {
            // The Pause key toggles the state, whereas the pause and resume buttons only set it
            // one way.
            Pause(!Game.pause);
        }
    }
    private void Pause()
    {
        Pause(true);
    }
    private void Resume()
    {
        Pause(false);
    }
    private void Pause(bool value)
    {
        // Cursor lock and Game.pause change together, so the cursor is free exactly while paused.
        Cursor.lockState = value ? CursorLockMode.None : CursorLockMode.Confined;
        Game.pause = value;

        // The main and pause panels are always opposite, and both follow Game.pause.
        mainPanel.SetActive(!Game.pause);
        pausePanel.SetActive(Game.pause);
    }
    public void Result(bool levelCompleted)
    {
        // Hides the HUD panel while the result screen is up, and Continue reverses both steps.
        mainPanel.SetActive(false);
        resultUI.Open(levelCompleted);
    }
    public void Continue()
    {
        mainPanel.SetActive(true);
        resultUI.gameObject.SetActive(false);
    }
    public void SetWave(int current, int last = -1)
    {
        // A last value of -1, the default, means endless: SetWave(3) shows "Wave 3/" and turns on
        // the endless image, while SetWave(3, 10) shows "Wave 3/10" and hides the image.
        bool isEndless = -1 == last;

        waveEndlessImage.gameObject.SetActive(isEndless);
        if (isEndless) {
            waveLabel.text = string.Format("Wave {0}/", current);
        }
        else {
            waveLabel.text = string.Format("Wave {0}/{1}", current, last);
        }
    }
    public void ShowMessage(string text)
    {
        message.text = text;
        // The text is set before the animator's Message trigger fires.
        _animator.SetTrigger("Message");
    }
    public void ShowScoreCounter(bool value)
    {
        scoreLabel.gameObject.SetActive(value);
    }
    public void ShowMonsterCounter(bool value)
    {
        monstersLabel.gameObject.SetActive(value);
    }

    Tweener hudTweener;
    public void ShowHUD()
    {
        // A running fade is completed first, so repeated calls restart from the same starting
        // color instead of stacking tweens on the image.
        if (hudTweener != null && hudTweener.IsPlaying()) {
            hudTweener.Complete();
        }
        // The fade starts at white with 0.3 alpha, then tweens to fully transparent over 2 seconds
        // with an out-cubic ease.
        _HUD.color = new Color(1f, 1f, 1f, 0.3f);
        hudTweener = _HUD.DOColor(Color.clear, 2f).SetEase(Ease.OutCubic);
    }
    public void SetWeapons(Dictionary<WeaponClass, WeaponHolster> holster)
    {
        // The player is looked up here, so the button bindings below and the unbinding in
        // OnDestroy use this instance.
        player = Finder.GetComponent<Player>(F.Player);

        // The holster must contain Rifle, Handgun and Melee keys, because the dictionary indexer
        // throws KeyNotFoundException for a missing key.
        rifleSlot.Set(holster[WeaponClass.Rifle].weapon, false);
        handgunSlot.Set(holster[WeaponClass.Handgun].weapon, false);
        meleeSlot.Set(holster[WeaponClass.Melee].weapon, false);

        // Each call builds a new dictionary and slot manager, replacing any earlier ones.
        weaponSlots = new Dictionary<WeaponClass, WeaponSlotUI>();
        weaponSlots.Add(WeaponClass.Rifle, rifleSlot);
        weaponSlots.Add(WeaponClass.Handgun, handgunSlot);
        weaponSlots.Add(WeaponClass.Melee, meleeSlot);

        weaponSlotManager = new WeaponSlotManagerUI(weaponSlots);

        // Releasing a slot button calls the matching select method on the player.
        rifleSlot.button.up += player.SelectRifle;
        handgunSlot.button.up += player.SelectHandgun;
        meleeSlot.button.up += player.SelectMelee;
    }
    public void SelectSlot(WeaponClass weaponClass)
    {
        // Both slot calls need SetWeapons to have run first, otherwise weaponSlotManager is still
        // null.
        weaponSlotManager.SetActive(weaponClass);
    }
    public void SetWeaponSlot(Weapon weapon)
    {
        weaponSlotManager.SetSlot(weapon);
    }
}
