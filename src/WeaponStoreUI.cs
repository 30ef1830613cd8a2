/*
 * Store screen controller. Enabling it shows the stored currency and binds the close button.
 * Closing saves every slot group's equipped ids, then loads the level select scene. Disabling it
 * clears all button handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStoreUI : MonoBehaviour {
	[SerializeField] private WeaponStoreSlots[] slots;
	[SerializeField] private ButtonUI closeButton;
	[SerializeField] private Text currency;
	[Header("Ad Panel")]
	[SerializeField] private int adCoinsReward;
	[SerializeField] private GameObject adPanelGO;
	[SerializeField] private Text adPanelContent;
	[SerializeField] private ButtonUI plusButton;
	[SerializeField] private ButtonUI adButton;
	[SerializeField] private ButtonUI closeAdPanelButton;

	private void OnEnable() {
		UpdateCurrencyText();
		closeButton.up = LoadLevelSelect;
	}

	private void OnDisable() {
		adButton.up = null;
		closeButton.up = null;
		plusButton.up = null;
		closeAdPanelButton.up = null;
	}

	private void Save() {
		for(int i = 0; i < slots.Length; i++) {
			slots[i].Save();
		}
	}

	private void LoadLevelSelect() {
		// Saving before the load keeps the slot choices from being lost when the scene changes.
		Save();
		SceneManager.Load("Level Select", true);
	}

	public void UpdateCurrencyText() {
		// Reads PlayerPrefs directly. This matches Data.Currency because its setter saves on every
		// change.
		currency.text = string.Format("{0}", Data.GetInt(DataKeys.Currency));
	}
}
