/*
 * Shows one weapon slot. Set stores the weapon, caches it as a Firearm when it is one, and shows
 * its icon. Update then refreshes the durability and ammo text every frame, and Active toggles the
 * ring that marks the selected slot.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponSlotUI : MonoBehaviour
{
	Weapon _weapon = default;
	Firearm _firearm = default;
	
	[SerializeField, UnityEngine.Serialization.FormerlySerializedAs("_indicator")] Text _ammo = default;
	[SerializeField] Text _durability = default;
	[SerializeField] Image _ring =default; // slot active
	[SerializeField] Image _icon = default;
	[SerializeField] ButtonUI _button = default;
	[SerializeField] WeaponClass _weaponClass = default;
	
	public bool active { get; set; }

	public Weapon value { get { return _weapon; } }
	public ButtonUI button { get { return _button; } }
	public Image icon { get { return _icon; } }
	public Text ammo { get { return _ammo; } }
	public Text durability { get { return _durability; } }
	public WeaponClass weaponClass { get { return _weaponClass; } }

	void Update() {
		if(null == _weapon) return;

		if(_durability) _durability.text = _weapon.durability.ToString();
		
		if(null == _firearm) return;

		if(_ammo) _ammo.text = _firearm.Bullets.ToString();
	}

	public void Set(Weapon weapon,bool active) {
		this._weapon = weapon;

		if(null == weapon) {
			_firearm = null;
			_icon.gameObject.SetActive(false);
		}else {
			// Null when the weapon is not a Firearm, which hides the ammo text and skips its
			// update.
			_firearm = _weapon as Firearm;
			_icon.gameObject.SetActive(true);
			// _weapon is non-null here, so the sprite is always the weapon's icon.
			_icon.sprite = _weapon ? weapon.icon : null;
		}

		// Negative counts hide the labels, so a durability of -1 (infinite) shows none.
		if(_ammo) _ammo.gameObject.SetActive(_firearm != null && _firearm.Bullets >= 0);
		if(_durability) _durability.gameObject.SetActive(_weapon != null && _weapon.durability >= 0);
		Active(active);
	}

	public void Active(bool active) {
		this.active = active;
		if(null != _ring) _ring.gameObject.SetActive(this.active);
	}

	public void GameObjectSetActive(bool value) {
		_button.gameObject.SetActive(value);
	}
}
