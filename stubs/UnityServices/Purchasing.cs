// Stand-in for Unity IAP's UnityEngine.Purchasing (not Unity's code): product data only; nothing here buys, so billing answers unpaid unless a test builds a Product itself.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }

		public string id { get; private set; }
	}

	public class Product
	{
		/// <summary>
		/// Not Unity's: Unity's store makes Products; here only a test does.
		/// </summary>
		public Product(ProductDefinition definition) { this.definition = definition; }

		public ProductDefinition definition { get; private set; }
	}
}
