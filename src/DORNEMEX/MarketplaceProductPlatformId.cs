namespace DORNEMEX
{
	/// <summary>
	/// What the platform knows a product by: on Steam, the DLC's app id.
	/// </summary>
	public class MarketplaceProductPlatformId
	{
		public readonly uint appId;

		public MarketplaceProductPlatformId(uint app_id) { appId = app_id; }
	}
}
