/*
 * Tracks which weapon class is highlighted and routes weapons to their class's slot UI.
 */
using System.Collections.Generic;

public class WeaponSlotManagerUI
{
	public WeaponClass active { get; protected set; }

	Dictionary<WeaponClass,WeaponSlotUI> slots;

	public WeaponSlotManagerUI(Dictionary<WeaponClass,WeaponSlotUI> slots) {
		this.active = WeaponClass.None;
		this.slots = slots;
	}

	public void SetSlot(Weapon weapon) 
	{
		// Fills the slot without highlighting it.
		slots[weapon.weaponClass].Set(weapon,false);
	}

	public void SetActive(WeaponClass weaponClass) 
	{
		// None is the start state, so the first call has nothing to unhighlight.
		if(active != WeaponClass.None) slots[active].Active(false);
		active = weaponClass;
		slots[active].Active(true);
	}
}
