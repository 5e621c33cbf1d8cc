using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using Steamworks;
using UnityEngine;

namespace DORNEMEX.Platform.Steam
{
	/// <summary>
	/// The Steam store: the app's DLC that Steam lists with a store page, described by the game's
	/// own catalogue (the "Store/SteamStore" data: description and price text; the picture is the
	/// "Store/APPID" texture). A product is bought on its page in the Steam overlay; nothing here
	/// decides what the player owns.
	/// </summary>
	public class SteamMarketplace : IPlatformMarketplace
	{
		const string CATALOGUE = "Store/SteamStore";
		const int NAME_BUFFER_SIZE = 128;

		class CatalogueEntry
		{
			public uint appId;
			public string description;
			public string price;
		}

		public string GetMarketplaceName() { return "Steam Store"; }

		/// <summary>
		/// A DLC without a store page, or one the catalogue does not describe, is left out; with
		/// Steam down there are none.
		/// </summary>
		public MarketplaceProduct[] GetProducts()
		{
			var products = new List<MarketplaceProduct>();
			if (!SteamManager.Initialized)
			{
				return products.ToArray();
			}
			List<CatalogueEntry> catalogue = JsonSerializer.Deserialize<List<CatalogueEntry>>(Resources.Load<TextAsset>(CATALOGUE).text, new JsonSerializerOptions { IncludeFields = true });
			int count = SteamApps.GetDLCCount();
			for (int i = 0; i < count; ++i)
			{
				AppId_t app_id;
				bool available;
				string name;
				if (!SteamApps.BGetDLCDataByIndex(i, out app_id, out available, out name, NAME_BUFFER_SIZE) || !available)
				{
					continue;
				}
				CatalogueEntry entry = catalogue.Find(e => e.appId == app_id.m_AppId);
				if (entry == null)
				{
					continue;
				}
				MarketplaceProduct product = new MarketplaceProduct();
				product.image = Resources.Load<Texture2D>("Store/" + app_id.m_AppId);
				product.name = name;
				product.description = entry.description;
				product.price = entry.price;
				product.id = new MarketplaceProductPlatformId(app_id.m_AppId);
				products.Add(product);
			}
			return products.ToArray();
		}

		public IEnumerator ViewProductPage(MarketplaceProductPlatformId id)
		{
			if (SteamManager.Initialized)
			{
				SteamFriends.ActivateGameOverlayToStore(new AppId_t(id.appId), EOverlayToStoreFlag.k_EOverlayToStoreFlag_None);
			}
			yield break;
		}
	}
}
