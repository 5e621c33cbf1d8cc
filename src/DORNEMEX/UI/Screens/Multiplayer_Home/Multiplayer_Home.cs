/*
 * Fills the online home screen from the messages its handler sends. Counts go straight to labels,
 * a leaderboard page is stored and drawn as ranked lines, and button prompts are shown, hidden or
 * relabelled by name. The stored board, page total, selection flag and selected index are shared
 * by every handler here. SetTotalPages has to arrive before SetLeaderboardTitle for the title's
 * page total to be right. Scrolling and GetSelectedUser work on the last board set, and setting a
 * board or toggling user selection puts the selection back on the first entry.
 */
using System.Collections;
using System.Text;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;
using UnityEngine;
using UnityEngine.UI;
using WebAPI.Responses;

namespace DORNEMEX.UI.Screens.Multiplayer_Home
{
	/// <summary>
	/// The online home: the server's counts, and the leaderboard with its title, its entries (one
	/// of which is selected while choosing a user), the player's best and a waiting note; the
	/// prompts of the buttons.
	/// </summary>
	public class Multiplayer_Home : AMachScreen
	{
		[SerializeField] Text m_racers;
		[SerializeField] Text m_lobbies;
		[SerializeField] Text m_daily_races;
		[SerializeField] Text m_total_races;
		[SerializeField] GameObject m_leaderboard_display;
		[SerializeField] Text m_leaderboard_title;
		[SerializeField] Text m_global_title;
		[SerializeField] Text m_entries;
		[SerializeField] Text m_personal_best;
		[SerializeField] GameObject m_waiting;
		[SerializeField] MUI_ButtonPrompt m_accept_button;
		[SerializeField] MUI_ButtonPrompt m_back_button;
		[SerializeField] MUI_ButtonPrompt m_user_button;
		[SerializeField] MUI_ButtonPrompt m_vehicle_button;
		[SerializeField] MUI_ButtonPrompt m_start_button;
		[SerializeField] MUI_ButtonPrompt m_bumper_buttons;

		/// <summary>
		/// The last board received; its entry list may be null or empty, and each reader checks for
		/// null.
		/// </summary>
		LeaderboardEntryInfo m_board;
		/// <summary>
		/// Used only in the title's "(page/total)" and stays 0 until SetTotalPages arrives.
		/// </summary>
		int m_total_pages;
		/// <summary>
		/// Index into the board's entry list of the row marked with "&gt; ".
		/// </summary>
		int m_selected_user;
		/// <summary>
		/// When false no row is marked, though scrolling still moves the index.
		/// </summary>
		bool m_user_selection;

		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterImmediateAction<int>("SetTotalPages", n => m_total_pages = n);
			m_msg_handler_registry.RegisterImmediateAction<int>("UpdateRacers", n => m_racers.text = "RACERS ONLINE: " + n);
			m_msg_handler_registry.RegisterImmediateAction<int>("UpdateTotalLobbies", n => m_lobbies.text = "LOBBIES: " + n);
			m_msg_handler_registry.RegisterImmediateAction<int>("UpdateDailyRaces", n => m_daily_races.text = "RACES TODAY: " + n);
			m_msg_handler_registry.RegisterImmediateAction<int>("UpdateTotalRaces", n => m_total_races.text = "TOTAL RACES: " + n);
			m_msg_handler_registry.RegisterImmediateAction<bool>("ActivateLeaderboardDisplay", on => m_leaderboard_display.SetActive(on));
			m_msg_handler_registry.RegisterImmediateAction<bool>("DisplayWaiting", on => m_waiting.SetActive(on));
			m_msg_handler_registry.RegisterImmediateAction<float>("SetPersonalBest", set_personal_best);
			m_msg_handler_registry.RegisterImmediateAction<TitleDisplayInfo>("SetLeaderboardTitle", set_title);
			m_msg_handler_registry.RegisterImmediateAction<GlobalTitleInfo>("SetGlobalTitle", info => m_global_title.text = info.isGlobal ? "GLOBAL" : "MY DRIVER");
			m_msg_handler_registry.RegisterImmediateAction<LeaderboardEntryInfo>("SetLeaderboards", set_leaderboards);
			m_msg_handler_registry.RegisterImmediateAction<bool>("EnableLeaderboardUserSelection", enable_user_selection);
			// The titlebar messages are taken but change nothing on this screen.
			m_msg_handler_registry.RegisterImmediateAction("PlayTitlebarLeft", () => { });
			m_msg_handler_registry.RegisterImmediateAction("PlayTitlebarRight", () => { });
			m_msg_handler_registry.RegisterAction("ScrollUp", () => scroll(-1));
			m_msg_handler_registry.RegisterAction("ScrollDown", () => scroll(1));
			m_msg_handler_registry.RegisterRequest<string>("GetSelectedUser", get_selected_user);
			register_button("Accept", m_accept_button);
			register_button("Back", m_back_button);
			register_button("User", m_user_button);
			register_button("Vehicle", m_vehicle_button);
			register_button("Start", m_start_button);
			m_msg_handler_registry.RegisterImmediateAction<bool>("DisplayBumperButtons", on => m_bumper_buttons.SetHidden(!on));
			// The bumper prompt is labelled only here; afterwards messages change only whether it
			// shows.
			m_bumper_buttons.SetButtonPromptText("Change Track");
			// The leaderboard starts hidden until ActivateLeaderboardDisplay turns it on.
			m_leaderboard_display.SetActive(false);
		}

		/// <summary>
		/// "Display&lt;name&gt;Button" shows or hides a prompt, "Set&lt;name&gt;ButtonText" labels it.
		/// </summary>
		void register_button(string name, MUI_ButtonPrompt button)
		{
			// Each closure keeps its own button, so "DisplayBackButton" with false hides only the
			// back prompt.
			m_msg_handler_registry.RegisterImmediateAction<bool>("Display" + name + "Button", on => button.SetHidden(!on));
			m_msg_handler_registry.RegisterImmediateAction<string>("Set" + name + "ButtonText", button.SetButtonPromptText);
		}

		void set_personal_best(float seconds)
		{
			// Zero or a negative time blanks the label; 61.5 shows as "MY BEST: 61.500".
			m_personal_best.text = seconds > 0f ? "MY BEST: " + seconds.ToString("0.000") : "";
		}

		void set_title(TitleDisplayInfo info)
		{
			// The track part is left out when it is null: category "Race", sub-category "Fastest",
			// page 2 with 5 pages gives "Race - Fastest (2/5)".
			m_leaderboard_title.text = info.categoryName + " - " + info.subCategoryName
				+ (info.trackName != null ? " - " + info.trackName : "")
				+ " (" + info.pageNumber + "/" + m_total_pages + ")";
		}

		void set_leaderboards(LeaderboardEntryInfo info)
		{
			m_board = info;
			m_selected_user = 0;
			show_entries();
		}

		void enable_user_selection(bool on)
		{
			m_user_selection = on;
			m_selected_user = 0;
			show_entries();
		}

		IEnumerator scroll(int step)
		{
			// The index is clamped to the list, so with 10 entries scrolling down from 9 stays at
			// 9, and with no entries it stays at 0.
			int count = m_board.entryList == null ? 0 : m_board.entryList.Length;
			m_selected_user = System.Math.Clamp(m_selected_user + step, 0, System.Math.Max(0, count - 1));
			show_entries();
			yield break;
		}

		string get_selected_user()
		{
			// With an empty list, index 0 is already past the end, so null is handed back.
			if (m_board.entryList == null || m_selected_user >= m_board.entryList.Length)
			{
				return null;
			}
			return m_board.entryList[m_selected_user].user_name;
		}

		void show_entries()
		{
			// A missing or empty list shows a note instead of rows.
			if (m_board.entryList == null || m_board.entryList.Length == 0)
			{
				m_entries.text = "NO ENTRIES";
				return;
			}
			var text = new StringBuilder();
			for (int i = 0; i < m_board.entryList.Length; ++i)
			{
				LeaderboardEntry entry = m_board.entryList[i];
				// Fastest-lap scores are times shown to the thousandth; other boards round to a
				// whole number, so 1234.6 shows as "1235".
				string score = m_board.boardType == LeaderboardSearchParams.LeaderboardType.FASTESTLAP ? entry.score.ToString("0.000") : entry.score.ToString("0");
				// With selection on and this index selected, the row reads "> " then the rank, ".
				// ", the name, two spaces and the score.
				text.Append((m_user_selection && i == m_selected_user ? "> " : "") + entry.rank + ". " + entry.user_name + "  " + score);
				// The newline goes between rows, not after the last one.
				if (i < m_board.entryList.Length - 1)
				{
					text.Append("\n");
				}
			}
			m_entries.text = text.ToString();
		}
	}
}
