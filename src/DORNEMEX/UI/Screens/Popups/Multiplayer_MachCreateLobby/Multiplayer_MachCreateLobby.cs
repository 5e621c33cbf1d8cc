/*
 * Builds the create-lobby popup's settings list from an NGMSessionCreateParams and serves its
 * screen handler through named messages: navigation, row visibility and enabled state, selecting
 * values, swapping a row's choices and reading typed payloads back. initialize_buttons fills
 * m_rows and gives the rows to the list controller, so the "InitializeButtons" message must come
 * before any message that reads m_rows by id; an id it never added throws KeyNotFoundException.
 * Setters and row construction both turn values into strings with ToString, so a value is selected
 * by the same text it was first shown with.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;
using C = DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby.Multiplayer_MachCreateLobbyConstants;

namespace DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby
{
	/// <summary>
	/// The create-lobby popup: a row for each setting of the session, found by its label. Rows can
	/// be hidden, or disabled (shown, not selectable); the track rows follow the series' event sets.
	/// </summary>
	public class Multiplayer_MachCreateLobby : AMachScreen
	{
		[SerializeField] Text m_title;
		[SerializeField] MachBasicVerticalListController m_settings_controller;
		[SerializeField] Animator m_anim;

		/// <summary>
		/// LEAGUE_LABELS is paired by index with LeagueType values cast from that index, so its
		/// order must follow the enum: "Xfinity" goes with (LeagueType)1.
		/// </summary>
		static readonly string[] LEAGUE_LABELS = { "Cup", "Xfinity", "Trucks" };
		static readonly string[] LOBBY_TYPE_LABELS = { "Normal", "Ranked" };
		static readonly string[] WEAR_LABELS = { "1x" };
		static readonly string[] RACE_LENGTH_LABELS = { "2%", "3%", "4%", "7%", "13%", "25%", "50%", "100%" };
		static readonly string[] FLAGS_LABELS = { "Off", "Black Flags Only", "All" };
		static readonly string[] OFF_ON = { "Off", "On" };
		static readonly string[] NO_YES = { "No", "Yes" };

		/// <summary>
		/// Row id to row data, filled only by add_row; the query messages read visibility and
		/// enabled state from here, and set_nodes edits rows found here.
		/// </summary>
		readonly Dictionary<string, MachVListSubDataElement> m_rows = new Dictionary<string, MachVListSubDataElement>();

		protected override void mach_init()
		{
			var reg = m_msg_handler_registry;
			reg.RegisterImmediateAction<string>("SetTitle", t => m_title.text = t);
			reg.RegisterImmediateAction<NGMSessionCreateParams>("InitializeButtons", initialize_buttons);
			reg.RegisterAction("SelectUp", () => m_settings_controller.SelectUp());
			reg.RegisterAction("SelectDown", () => m_settings_controller.SelectDown());
			reg.RegisterAction("SelectLeft", () => m_settings_controller.SelectLeft());
			reg.RegisterAction("SelectRight", () => m_settings_controller.SelectRight());
			reg.RegisterImmediateAction<string>("SetOptionAsHidden", id => m_settings_controller.SetIsVisibleById(id, false));
			reg.RegisterImmediateAction<string>("SetOptionAsVisible", id => m_settings_controller.SetIsVisibleById(id, true));
			reg.RegisterImmediateAction<string>("SetOptionAsDisabled", id => m_settings_controller.SetIsEnabledById(id, false));
			reg.RegisterImmediateAction<string>("SetOptionAsEnabled", id => m_settings_controller.SetIsEnabledById(id, true));
			// Selectable means both enabled and visible, so a disabled row that is still shown
			// answers false.
			reg.RegisterRequest<string, bool>("IsOptionSelectable", id => m_rows[id].isEnabled && m_rows[id].isVisible);
			reg.RegisterRequest<string, bool>("IsOptionVisible", id => m_rows[id].isVisible);
			reg.RegisterImmediateAction("RefreshTrackCategories", refresh_track_categories);
			reg.RegisterImmediateAction<int>("AdjustMaxPlayerCount", adjust_max_player_count);
			reg.RegisterImmediateAction<string>("SetCategorySubDisplay", set_category_sub_display);
			reg.RegisterImmediateAction<IEventInfo[]>("SetTrackSelection", set_track_selection);
			// Each setter goes through select, so SetPlayerCount(8) selects the choice whose text
			// is "8" and an enum value selects by its name.
			reg.RegisterImmediateAction<LeagueType>("SetLeague", v => select(C.LEAGUE_ID, v));
			reg.RegisterImmediateAction<NetGameSessionType>("SetLobbyType", v => select(C.LOBBY_TYPE_ID, v));
			reg.RegisterImmediateAction<EventSetId>("SetTrackCategory", v => select(C.TRACK_CATEGORY_ID, v));
			reg.RegisterImmediateAction<TrackSettingsConfig.RaceLengthType>("SetRaceLength", v => select(C.RACE_LENGTH_ID, v));
			reg.RegisterImmediateAction<TrackSettingsConfig.WearFactorType>("SetTireWear", v => select(C.TIRE_WEAR_ID, v));
			reg.RegisterImmediateAction<int>("SetPlayerCount", v => select(C.MAX_PLAYER_COUNT_ID, v));
			reg.RegisterImmediateAction<bool>("SetVoiceChat", v => select(C.VOICE_OPTION_ID, v));
			reg.RegisterImmediateAction<bool>("SetAI", v => select(C.AI_OPPONENTS_ID, v));
			reg.RegisterImmediateAction<TrackSettingsConfig.FlagSettingsType>("SetFlags", v => select(C.FLAG_OPTION_ID, v));
			reg.RegisterImmediateAction<bool>("SetStages", v => select(C.STAGE_OPTION_ID, v));
			reg.RegisterImmediateAction<bool>("SetStabilityHelp", v => select(C.PHYSICS_ID, v));
			reg.RegisterImmediateAction<bool>("SetCustomsAllowed", v => select(C.CUSTOM_SETUP_ID, v));
			// Each getter returns the selected choice's payload cast to the requested type,
			// whichever row the id names.
			reg.RegisterRequest<string, LeagueType>("GetLeagueById", payload<LeagueType>);
			reg.RegisterRequest<string, NetGameSessionType>("GetLobbyTypeById", payload<NetGameSessionType>);
			reg.RegisterRequest<string, EventSetId>("GetTrackCategoryById", payload<EventSetId>);
			reg.RegisterRequest<string, EventId>("GetEventIdById", payload<EventId>);
			reg.RegisterRequest<string, TrackSettingsConfig.RaceLengthType>("GetRacePayloadById", payload<TrackSettingsConfig.RaceLengthType>);
			reg.RegisterRequest<string, TrackSettingsConfig.WearFactorType>("GetWearPayloadById", payload<TrackSettingsConfig.WearFactorType>);
			reg.RegisterRequest<string, TrackSettingsConfig.FlagSettingsType>("GetFlagSettingsById", payload<TrackSettingsConfig.FlagSettingsType>);
			reg.RegisterRequest<string, int>("GetPayloadById", payload<int>);
			reg.RegisterRequest<string, bool>("GetBoolPayloadById", payload<bool>);
		}

		protected override IEnumerator mach_transition_on()
		{
			// The coroutine ends only when the anim system's transition on the "TransitionOn"
			// state finishes; the off transition below works the same way.
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, "TransitionOn"));
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, "TransitionOff"));
		}

		T payload<T>(string id) { return m_settings_controller.GetPayloadById<T>(id); }

		/// <summary>
		/// A null value selects by the empty string rather than throwing, unlike add_row, which
		/// calls ToString on its selected value.
		/// </summary>
		void select(string id, object value) { m_settings_controller.SetSubControlSelectedById(id, value == null ? "" : value.ToString()); }

		MachVListSubDataElement add_row(List<MachVListSubDataElement> rows, string id, List<MachVListBasicControlNode> nodes, object selected)
		{
			MachVListSubDataElement row = MachDataElementUtil.MakeVListSubDataElement(id, nodes, selected.ToString());
			// The indexer replaces a row of the same id instead of throwing, so a second
			// InitializeButtons points m_rows at the new rows.
			m_rows[id] = row;
			rows.Add(row);
			return row;
		}

		/// <summary>
		/// Rows are added in display order; every setting gets its initial choice from p, except
		/// the track-selection row, which starts on the first event of p's event set.
		/// </summary>
		void initialize_buttons(NGMSessionCreateParams p)
		{
			var leagues = new List<MachVListBasicControlNode>();
			for (int i = 0; i < LEAGUE_LABELS.Length; ++i)
			{
				leagues.Add(MachDataElementUtil.CreateControlNode((LeagueType)i, LEAGUE_LABELS[i]));
			}
			var rows = new List<MachVListSubDataElement>();
			add_row(rows, C.LEAGUE_ID, leagues, p.league);
			add_row(rows, C.LOBBY_TYPE_ID, MachDataElementUtil.CreateControlNodes(typeof(NetGameSessionType), LOBBY_TYPE_LABELS), p.session_type);
			add_row(rows, C.TRACK_CATEGORY_ID, category_nodes(), p.eventSetId);
			// Placeholder with one empty choice, until set_category_sub_display swaps in the text
			// to show.
			add_row(rows, C.TRACK_CATEGORY_SUB_ID, new List<MachVListBasicControlNode> { MachDataElementUtil.CreateControlNode("", "") }, "");
			MultiplayerEventSet set = Utility.MultiplayerUtil.FindEventSetGivenId(p.eventSetId);
			// The event set must have at least one event, since [0] on an empty array throws
			// IndexOutOfRangeException; the row starts hidden and the handler can show it with
			// "SetOptionAsVisible".
			add_row(rows, C.TRACK_SELECTION_ID, event_nodes(set.eventList), set.eventList[0].id).isVisible = false;
			add_row(rows, C.RACE_LENGTH_ID, MachDataElementUtil.CreateControlNodes(typeof(TrackSettingsConfig.RaceLengthType), RACE_LENGTH_LABELS), p.initial_cfg.raceLength);
			add_row(rows, C.TIRE_WEAR_ID, MachDataElementUtil.CreateControlNodes(typeof(TrackSettingsConfig.WearFactorType), WEAR_LABELS), p.initial_cfg.wearFactor);
			// One choice for each count from the minimum in steps of 1, which
			// adjust_max_player_count counts on.
			add_row(rows, C.MAX_PLAYER_COUNT_ID, MachDataElementUtil.CreateControlNodes(C.MINIMUM_NUM_PLAYERS, C.MAXIMUM_NUM_PLAYERS, 1), p.maxPlayers);
			add_row(rows, C.VOICE_OPTION_ID, MachDataElementUtil.CreateBoolControlNodes(OFF_ON, false), p.enableChat);
			add_row(rows, C.AI_OPPONENTS_ID, MachDataElementUtil.CreateBoolControlNodes(OFF_ON, false), p.enableAI);
			add_row(rows, C.FLAG_OPTION_ID, MachDataElementUtil.CreateControlNodes(typeof(TrackSettingsConfig.FlagSettingsType), FLAGS_LABELS), p.initial_cfg.flagSetting);
			// Stages read as on only when a stage config exists and has more than one stage; a
			// null config or a single stage selects off.
			add_row(rows, C.STAGE_OPTION_ID, MachDataElementUtil.CreateBoolControlNodes(OFF_ON, false), p.initial_cfg.stageCfg != null && p.initial_cfg.stageCfg.stage_cnt > 1);
			add_row(rows, C.PHYSICS_ID, MachDataElementUtil.CreateBoolControlNodes(NO_YES, false), p.forceSimPhysics);
			add_row(rows, C.CUSTOM_SETUP_ID, MachDataElementUtil.CreateBoolControlNodes(NO_YES, false), p.allowCustomSetups);
			m_settings_controller.Initialize(rows, C.LEAGUE_ID, m_anim_system);
		}

		/// <summary>
		/// One choice per multiplayer event set of the league data, in that list's order, with the
		/// set's id as payload and its name as label.
		/// </summary>
		static List<MachVListBasicControlNode> category_nodes()
		{
			var nodes = new List<MachVListBasicControlNode>();
			foreach (MultiplayerEventSet set in GameDataManager.GetLeagueData().multiplayerEventSets)
			{
				nodes.Add(MachDataElementUtil.CreateControlNode(set.id, set.name));
			}
			return nodes;
		}

		static List<MachVListBasicControlNode> event_nodes(IEventInfo[] events)
		{
			var nodes = new List<MachVListBasicControlNode>();
			foreach (IEventInfo e in events)
			{
				// Label is the track name and time of day joined by a space; the payload is the
				// event id that "GetEventIdById" returns.
				nodes.Add(MachDataElementUtil.CreateControlNode(e.id, e.track.trackName + " " + e.timeOfDay));
			}
			return nodes;
		}

		/// <summary>
		/// A row's choices replaced; the first is selected.
		/// </summary>
		void set_nodes(string id, List<MachVListBasicControlNode> nodes)
		{
			// The list is cleared and refilled in place, so the row object kept in m_rows and
			// given to the controller keeps its identity.
			MachVListSubDataElement row = m_rows[id];
			row.nodes.Clear();
			row.nodes.AddRange(nodes);
			// Selection returns to the first new choice, and the controller is told the new count
			// so that it stops at the new last entry.
			row.selectedIdx = 0;
			m_settings_controller.SetSubControlNumberOfChoices(id, nodes.Count);
		}

		void refresh_track_categories() { set_nodes(C.TRACK_CATEGORY_ID, category_nodes()); }

		/// <summary>
		/// One choice whose payload and label are both the text, so reading it back gives that same
		/// text.
		/// </summary>
		void set_category_sub_display(string text) { set_nodes(C.TRACK_CATEGORY_SUB_ID, new List<MachVListBasicControlNode> { MachDataElementUtil.CreateControlNode(text, text) }); }

		void set_track_selection(IEventInfo[] events) { set_nodes(C.TRACK_SELECTION_ID, event_nodes(events)); }

		/// <summary>
		/// Only counts up to the cap can be chosen; a count above it comes down to it.
		/// </summary>
		void adjust_max_player_count(int cap)
		{
			// With a minimum of 2 and a cap of 8 this leaves 8 - 2 + 1 = 7 choices, the counts 2
			// to 8, because the choices begin at the minimum and rise by 1.
			m_settings_controller.SetSubControlNumberOfChoices(C.MAX_PLAYER_COUNT_ID, cap - C.MINIMUM_NUM_PLAYERS + 1);
		}
	}
}
