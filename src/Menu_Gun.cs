using UnityEngine;

/// <summary>
/// A gun shown in gun selection. The stats are bar fills from 0 to 1.
/// </summary>
public class Menu_Gun : MonoBehaviour
{
	public int ID;
	public string gunName;
	public bool isLocked;

	public float power;
	public float stability;
	public float zoom;
	public float capacity;

	public int coinsToUnlock;
	public float realCurrencyToUnlock;
}
