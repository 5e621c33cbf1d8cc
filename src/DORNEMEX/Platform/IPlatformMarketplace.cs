using System.Collections;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// The platform's store: the game's products it sells, and its own page for each, where a
	/// product is bought.
	/// </summary>
	public interface IPlatformMarketplace
	{
		string GetMarketplaceName();
		MarketplaceProduct[] GetProducts();
		IEnumerator ViewProductPage(MarketplaceProductPlatformId id);
	}
}
