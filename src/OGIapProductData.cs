/// <summary>
/// A product the in-app purchase service offers.
/// </summary>
public class OGIapProductData {
	public string productId;
	public bool isConsumable;
	public string priceString;
}
