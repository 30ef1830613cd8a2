/*
 * Maps weapon ids to sprites in an editable asset list.
 */
using UnityEngine;

[System.Serializable]
public struct WeaponSprite {
	[SerializeField] private WeaponID _id;
	[SerializeField] private Sprite _sprite;

	public WeaponID id { get { return _id; }}
	public Sprite sprite { get { return _sprite; }}
}

[CreateAssetMenu(fileName ="WeaponSprites",menuName ="Tools/Weapon Sprites")]
public class WeaponSpriteList : ScriptableObject
{
	[SerializeField] private WeaponSprite[] _values;

	public WeaponSprite[] values { get { return _values; }}

	public WeaponSprite this[WeaponID id] {
		get {
			// Linear search; with duplicate ids, the first entry wins.
			for(int i = 0;i < _values.Length;i++) {
				if(id == _values[i].id) return _values[i];
			}
			// A missing id yields an empty entry, so GetSprite returns null.
			return default;
		}
	}

	public Sprite GetSprite(WeaponID id) {
		return this[id].sprite;
	}
}
