using UnityEngine;

/// <summary>
/// The panel an empty firearm opens; its own close button hides it again.
/// </summary>
public class AmmoUI : MonoBehaviour
{
	[SerializeField] private ButtonUI closeButton;

	/// <summary>
	/// Runs once, the first time the panel is active (it starts hidden).
	/// </summary>
	private void Awake()
	{
		closeButton.up += Close;
	}

	private void OnDestroy()
	{
		closeButton.up -= Close;
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
