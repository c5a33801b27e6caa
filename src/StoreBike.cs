/*
 * A serializable store bike: display data, price, saved slot state and four handling stats, which
 * the getters return unchanged.
 */
using UnityEngine;

[System.Serializable]
public class StoreBike {
	public string name;
	public string[] offerDesc;
	public Sprite offerSprite;
	public Sprite sprite;
	public int price;
	public StoreSlotState state;
	public bool NotAvailableYet;
	public float speed;
	public float acceleration;
	public float brake;
	public float resistance;

	public float GetSpeed() { return speed; }
	public float GetAcceleration() { return acceleration; }
	public float GetBrake() { return brake; }
	public float GetResistance() { return resistance; }
}
