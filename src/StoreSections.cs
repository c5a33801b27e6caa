/// <summary>
/// Store sections; StoreDB builds saved keys from it, such as BikeState0.
/// </summary>
public enum StoreSections {
	Bike,
}
