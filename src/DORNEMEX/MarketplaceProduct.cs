using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// A product of the platform's store as the store screen lists it.
	/// </summary>
	public class MarketplaceProduct
	{
		public Texture2D image;
		public string name;
		public string description;
		public string price;
		public MarketplaceProductPlatformId id;
	}
}
