/*
 * One weapon entry in the store. OnEnable reads ownership and the equipped flag from Data. Buy
 * spends currency and saves ownership, and Equip saves the equipped flag. OnValidate keeps the
 * price and name labels matching the fields in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class WeaponStoreItem : MonoBehaviour {
	[Header("Fields")]
	[SerializeField] private bool isDefault;
	[SerializeField] private int price;
	[SerializeField] private string weaponName;
	[Header("Texts")]
	[SerializeField] private Text priceLabel;
	[SerializeField] private Text nameLabel;
	[Header("Settings")]
	[SerializeField] private GameObject indicator;
	[SerializeField, FormerlySerializedAs("id")] private WeaponID _id;
	[SerializeField] private WeaponData _weaponData;

	public bool owened { get; protected set; }

	public bool equipped { get; protected set; }

	public bool IsDefault {
		get {
			return isDefault;
		}
	}

	public WeaponID id {
		get {
			return _id;
		}
	}

	public WeaponData weaponData {
		get {
			return _weaponData;
		}
	}

	private void OnValidate() {
		SetPrice();
		SetName();
	}

	private void SetName() {
		if(null == nameLabel) {
			return;
		}

		nameLabel.text = weaponName;
	}

	private void SetPrice() {
		if(null == priceLabel) {
			return;
		}

		priceLabel.text = string.Format("$ {0}", price);
	}

	private void OnEnable() {
		indicator.SetActive(false);
		// A weapon with price 0 counts as owned even when no ownership flag has been saved.
		owened = Data.GetBool(_id) || 0 == price;
		equipped = Data.GetBool(Data.Key(_id, "equipped"));
		// The price label is shown only for weapons not yet owned.
		priceLabel.gameObject.SetActive(!owened);
	}

	public void Select(bool value) {
		indicator.SetActive(value);
	}

	public void Buy() {
		// The purchase is refused only when it would make the balance negative. With currency 100
		// and price 100, the purchase goes ahead and leaves 0.
		if((Data.Currency - price) < 0) {
			return;
		}

		Data.Currency -= price;
		// This requires an object registered under F.WeaponStore that has a WeaponStoreUI.
		Finder.GetComponent<WeaponStoreUI>(F.WeaponStore).UpdateCurrencyText();
		owened = true;
		Data.SetBool(_id, owened);
		priceLabel.gameObject.SetActive(!owened);
	}

	public void Equip(bool equipped) {
		this.equipped = equipped;
		Data.SetBool(Data.Key(_id, "equipped"), this.equipped);
	}
}
