using System.Collections;
using System.Text.Json;
using DORNEMEX.GameState;
using DORNEMEX.Platform;
using DORNEMEX.Platform.PC;

namespace DORNEMEX.Utility.MemCard
{
	/// <summary>
	/// Saves and loads the game's state through the platform's transport, as one blob of text.
	/// </summary>
	public static class MemCardSystem
	{
		const int SAVE_VERSION = 1;
		const int BLOB_IDX = 0;

		class SaveData
		{
			public int version;
			public PlayerState playerState;
			public DORNEMEX.GameState.GameState gameState;
		}

		static readonly IMemCardTransport s_transport = new PCMemCardTransport();
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// False on the game's first start, before anything has been saved.
		/// </summary>
		public static bool SaveExists() { return s_transport.SaveExists(BLOB_IDX); }

		public static IEnumerator Save()
		{
			var data = new SaveData { version = SAVE_VERSION, playerState = GSProxy.playerState, gameState = GSProxy.gameState };
			yield return s_transport.Save(BLOB_IDX, JsonSerializer.Serialize(data, s_options));
		}

		/// <summary>
		/// Fills the game state from the save; with no save, or one of another version, the game
		/// starts from the defaults (the second with an error the title screen clears).
		/// </summary>
		public static IEnumerator Load()
		{
			GSProxy.playerState = new PlayerState();
			GSProxy.gameState = new DORNEMEX.GameState.GameState();
			if (!s_transport.SaveExists(BLOB_IDX))
			{
				yield break;
			}
			string text = null;
			IEnumerator load = s_transport.Load(BLOB_IDX);
			while (load.MoveNext())
			{
				text = load.Current as string ?? text;
			}
			SaveData data = JsonSerializer.Deserialize<SaveData>(text, s_options);
			if (data.version != SAVE_VERSION)
			{
				ApplicationState.SetErrorState(ApplicationState.ErrorState.SAVE_VERSION_MISMATCH);
				yield break;
			}
			GSProxy.playerState = data.playerState;
			GSProxy.gameState = data.gameState;
		}
	}
}
