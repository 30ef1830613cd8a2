/*
 * Manages the equip slots for one weapon class. On enable it finds the page's default weapon,
 * loads saved ids under the key made from weaponClass and "Equipped", and fills the slots through
 * Add. Selecting a page item updates the stats and binds the action button to Buy, Equip or
 * Un-equip, or shows a status with no action. Add fills the first free slot, where a slot holding
 * the default counts as free. Remove clears a slot and puts the default back once every slot is
 * empty. Save stores each slot's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStoreSlots : MonoBehaviour {
	[System.Serializable]
	public class Element {
		/// <summary>
		/// Set by Initialize. Clicking an assigned slot calls Remove through it, so Initialize must
		/// run before a slot is clicked.
		/// </summary>
		private WeaponStoreSlots manager;

		[SerializeField] private Image _image;
		[SerializeField] private ButtonUI _button;

		public WeaponID id {
			get {
				return null == weapon ? WeaponID.None : weapon.id;
			}
		}

		public bool empty {
			get {
				// A slot holding the default weapon counts as empty, so any real weapon can
				// replace it. IsDefault is read only when id is not None, which means weapon is
				// non-null.
				return WeaponID.None == id || weapon.IsDefault;
			}
		}

		public bool IsDefault {
			get {
				return weapon && weapon.IsDefault;
			}
		}

		public WeaponStoreItem weapon { get; protected set; }

		public void Initialize(WeaponStoreSlots manager) {
			this.manager = manager;
		}

		public void Set(WeaponStoreItem weapon, Sprite sprite) {
			this.weapon = weapon;
			_image.sprite = sprite;

			if(null == weapon) {
				Clear();
			}
			else {
				Assign();
			}
		}

		private void Assign() {
			// Clicking a filled slot unequips its weapon.
			_button.up = Remove;
			_image.gameObject.SetActive(true);
		}

		private void Clear() {
			_button.up = null;
			_image.gameObject.SetActive(false);
		}

		private void Remove() {
			manager.Remove(weapon);
		}
	}

	private WeaponStoreItem selected;

	[Header("Settings")]
	[SerializeField] private Element[] elements;
	/// <summary>
	/// Number of slots restored on load. The loop indexes both the saved ids and elements up to
	/// this count.
	/// </summary>
	[SerializeField] private int size;
	[SerializeField] private Page3D page;
	[SerializeField] private WeaponSpriteList weaponSpriteList;
	[SerializeField] private WeaponClass weaponClass;
	[Header("UI")]
	[SerializeField] private Toggle toggle;
	[SerializeField] protected Text buttonLabel;
	[SerializeField] protected ButtonUI button;
	[SerializeField] protected WeaponStoreStats stats;

	public bool Full {
		get {
			for(int i = 0; i < elements.Length; i++) {
				// Because default-holding slots count as empty, the store is full only when every
				// slot holds a non-default weapon.
				if(elements[i].empty) {
					return false;
				}
			}

			return true;
		}
	}

	public bool Empty {
		get {
			bool empty = true;
			for(int i = 0; i < elements.Length; i++) {
				// Unlike Full, this checks for any weapon reference at all, so a slot holding the
				// default also counts as occupied.
				if(elements[i].weapon) {
					empty = false;
					break;
				}
			}

			return empty;
		}
	}

	public string key { get { return Data.Key(weaponClass, "Equipped"); } }

	public WeaponStoreItem defaulWeapon { get; protected set; }

	private void OnEnable() {
		Initialize();
	}

	private void OnDisable() {
		Uninitialize();
	}

	public void Initialize() {
		FindDefaultWeapon();
		InitializeElements();
		toggle.onValueChanged.AddListener(page.gameObject.SetActive);
		button.up = null;
		page.onSelected = OnSelected;
	}

	private void Uninitialize() {
		stats.SetData(null);
		page.onSelected = null;
		button.up = null;
		toggle.onValueChanged.RemoveAllListeners();
	}

	private void InitializeElements() {
		WeaponID id = WeaponID.None;
		WeaponID[] ids = Load();
		WeaponStoreItem item = null;
		// A saved id with no matching page item falls back to the default. For example, with saved
		// ids [None, None], the first Add puts the default in slot 0. The second finds slot 0
		// empty because it holds the default, unequips it, and puts the default there again, so
		// slot 1 stays clear.
		for(int i = 0; i < size; i++) {
			id = ids[i];
			elements[i].Initialize(this);
			item = GetWeapon(id);
			Add(null == item ? defaulWeapon : item);
		}
	}

	private void FindDefaultWeapon() {
		WeaponStoreItem item = null;
		for(int i = 0; i < page.Count; i++) {
			item = page.Get<WeaponStoreItem>(i);
			if(item.IsDefault) {
				defaulWeapon = item;
				break;
			}
		}
	}

	private WeaponStoreItem GetWeapon(WeaponID id) {
		WeaponStoreItem item = null;
		for(int i = 0; i < page.Elements.Length; i++) {
			item = page.Get<WeaponStoreItem>(i);
			if(id == item.id) {
				return item;
			}
		}

		return null;
	}

	private WeaponID[] Load() {
		WeaponID[] ids = Data.GetIntArray(key).ToEnum<WeaponID>();
		// When nothing is stored, this falls back to an all-None array of length size.
		if(null == ids || 0 == ids.Length) {
			ids = new WeaponID[size];
		}

		return ids;
	}

	[ContextMenu("Save")]
	public void Save() {
		WeaponID[] ids = GetEquippedID();

		// The number of ids stored is elements.Length, which can differ from size.
		Data.SetIntArray(key, ids.ToInt());
	}

	private void BindButton(bool active, ButtonUI.Up action, string text) {
		button.up = action;
		buttonLabel.text = text;
		button.gameObject.SetActive(active);
	}

	private void ActiveButton() {
		// The button is left untouched while the page toggle is off.
		if(!toggle.isOn) {
			return;
		}

		var hasSelected = (null != this.selected);
		if(!hasSelected) {
			button.gameObject.SetActive(false);
			return;
		}

		var owned = hasSelected && this.selected.owened;
		var equipped = this.selected && this.selected.equipped;

		if(!owned) {
			BindButton(true, Buy, "Buy");
			return;
		}

		// An equipped default weapon shows "Equipped" with no action.
		if(equipped && this.selected.IsDefault) {
			BindButton(true, null, "Equipped");
			return;
		}

		if(!equipped) {
			// An owned but unequipped weapon gets only a status message when no slot is free.
			if(Full) {
				BindButton(true, null, "Not enough space");
				return;
			}

			// Full was just checked to be false, so the button is active here.
			BindButton(!Full, Equip, "Equip");
		}

		if(equipped) {
			BindButton(true, Unequip, "Un-equip");
		}
	}

	private void OnSelected(Transform t, bool isSelected) {
		var item = t.GetComponent<WeaponStoreItem>();
		item.Select(isSelected);
		selected = isSelected ? item : null;
		ActiveButton();

		// The selection and button are always updated, but the stats are refreshed only while the
		// toggle is on.
		if(!toggle.isOn) {
			return;
		}

		stats.SetData(isSelected ? selected.weaponData : null);
	}

	private void Buy() {
		if(null == selected) {
			return;
		}

		selected.Buy();
		ActiveButton();
	}

	private void Equip() {
		if(null == selected) {
			return;
		}

		Add(selected);
	}

	private void Unequip() {
		if(null == selected) {
			return;
		}

		Remove(selected);
	}

	public void Add(WeaponStoreItem weapon) {
		if(null == weapon) {
			return;
		}

		// Fills the first empty slot only. If that slot held the default weapon, the default is
		// marked unequipped in saved data before being replaced.
		for(int i = 0; i < elements.Length; i++) {
			if(!elements[i].empty) {
				continue;
			}

			if(elements[i].IsDefault) {
				elements[i].weapon.Equip(false);
			}

			elements[i].Set(weapon, weaponSpriteList.GetSprite(weapon.id));
			break;
		}

		weapon.Equip(true);
		ActiveButton();
	}

	public void Remove(WeaponStoreItem weapon) {
		if(null == weapon) {
			return;
		}

		for(int i = 0; i < elements.Length; i++) {
			if(weapon.id != elements[i].id) {
				continue;
			}

			elements[i].Set(null, null);
			break;
		}

		weapon.Equip(false);
		ActiveButton();

		// Removing the last weapon, including the default itself, puts the default back into a
		// slot.
		if(Empty) {
			Add(defaulWeapon);
		}
	}

	public WeaponID[] GetEquippedID() {
		var ids = new WeaponID[elements.Length];
		for(var i = 0; i < ids.Length; i++) {
			// Empty slots report WeaponID.None.
			ids[i] = elements[i].id;
		}

		return ids;
	}
}
