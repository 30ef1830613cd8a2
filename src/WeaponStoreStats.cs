/*
 * Fills stat bars for the selected weapon. SetData sorts the data into a plain WeaponData or a
 * FirearmData and fills the matching panel. Null clears both panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponStoreStats : MonoBehaviour {
	[System.Serializable]
	public class WeaponStats {
		[Header("Weapon Stats")]
		public float damageMax;
		public Image damage;
		public Text damageInfo;

		public virtual void Clear() {
			if(null == damage) {
				return;
			}

			damage.fillAmount = 0f;
		}

		public void Set(WeaponData data) {
			// Bar fill is the value divided by its maximum. For example, damage 25 with damageMax
			// 100 gives 0.25 and the text "25/100".
			damage.fillAmount = data.damage / damageMax;
			damageInfo.text = string.Format("{0}/{1}", data.damage, damageMax);
		}
	}

	[System.Serializable]
	public class FirearmStats : WeaponStats {
		[Header("Firearm Stats")]
		public float ammoMax;
		public Image ammo;
		public Text ammoInfo;
		[Space]
		public float fireRateMax;
		public Image fireRate;
		public Text fireRateInfo;

		/// <summary>
		/// Nothing is cleared, not even the damage bar, unless all three bar images are assigned.
		/// </summary>
		public override void Clear() {
			if(null == damage) {
				return;
			}

			if(null == ammo) {
				return;
			}

			if(null == fireRate) {
				return;
			}

			base.Clear();
			ammo.fillAmount = 0f;
			ammoInfo.text = string.Empty;

			fireRate.fillAmount = 0f;
			fireRateInfo.text = string.Empty;
		}

		public void Set(FirearmData data) {
			damage.fillAmount = data.damage / damageMax;
			damageInfo.text = string.Format("{0}/{1}", data.damage, damageMax);

			// An ammo value of -1 means unlimited, so the bar is filled and the text shows ∞.
			if(-1 == data.ammo) {
				ammo.fillAmount = 1f;
				ammoInfo.text = "∞";
			}
			else {
				ammo.fillAmount = data.ammo / ammoMax;
				ammoInfo.text = string.Format("{0}/{1}", data.ammo, ammoMax);
			}

			fireRate.fillAmount = (data.fireRate / fireRateMax);
			fireRateInfo.text = string.Format("{0}/{1}", data.fireRate, fireRateMax);
		}
	}

	private WeaponData weaponData;
	private FirearmData firearmData;

	[SerializeField] private WeaponStats weaponStats;
	[SerializeField] private FirearmStats firearmStats;

	private void InternalSet(WeaponData data) {
		// Afterwards at most one of the two fields holds the data.
		bool isFirearm = data is FirearmData;
		weaponData = isFirearm ? null : data;
		firearmData = isFirearm ? data as FirearmData : null;
	}

	public void SetData(WeaponData data) {
		if(null == data) {
			Clear();
			return;
		}

		InternalSet(data);

		if(weaponData) {
			// The firearm panel is cleared first so a previous firearm's ammo and fire-rate values
			// do not stay on screen.
			firearmStats.Clear();
			weaponStats.Set(weaponData);
			return;
		}

		if(firearmData) {
			firearmStats.Set(firearmData);
			return;
		}
	}

	public void Clear() {
		if(null != weaponStats) {
			weaponStats.Clear();
		}

		if(null != firearmStats) {
			firearmStats.Clear();
		}
	}
}
