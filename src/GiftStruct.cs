/// <summary>
/// Holds one gift's category ID, item ID and reason; isFull is true unless the caller passes false.
/// </summary>
public struct GiftStruct  
{
	public int CategoryID;
	public int ItemID;
	public string Reason;
	public bool isFull;

	public GiftStruct(int catID, int itemID, string reason, bool isFull = true)
	{
		this.CategoryID = catID;
		this.ItemID = itemID; 
		this.Reason = reason;
		this.isFull = isFull;
	}
}
