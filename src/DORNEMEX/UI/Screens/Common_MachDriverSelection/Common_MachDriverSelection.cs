/*
 * Lets a player step through the drivers of every loaded series. CreateButtons must run first: it
 * gathers the personas of each league in order and starts on the player's stored driver. After
 * that, left and right move the index, GetSelectedPayload returns the chosen persona's id, and
 * SetDriverDisplay shows a driver's name and number, looked up by the id it is given.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_MachDriverSelection
{
	/// <summary>
	/// The drivers of every series in turn, left and right wrapping; the player's stored driver is
	/// the one shown first.
	/// </summary>
	public class Common_MachDriverSelection : AMachScreen
	{
		[SerializeField] Text m_driver_name;
		[SerializeField] Text m_car_number;
		[SerializeField] UI.Elements.MUI_ButtonPrompt m_paintjob_prompt;
		[SerializeField] GameObject[] m_split_screen_displays;
		[SerializeField] Text m_split_screen_title;
		[SerializeField] Animator m_anim;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		readonly List<IPersona> m_personas = new List<IPersona>();
		int m_selected;

		protected override void mach_init()
		{
			m_msg_handler_registry.RegisterImmediateAction<bool>("ShowSplitScreen", show_split_screen);
			m_msg_handler_registry.RegisterImmediateAction<int>("CreateButtons", create_buttons);
			m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
			m_msg_handler_registry.RegisterAction("SelectRight", select_right);
			m_msg_handler_registry.RegisterAction<DriverDisplayStruct>("SetDriverDisplay", set_driver_display);
			m_msg_handler_registry.RegisterRequest<PersonaId>("GetSelectedPayload", get_selected_payload);
		}

		protected override IEnumerator mach_transition_on()
		{
			yield return base.mach_transition_on();
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON));
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return base.mach_transition_off();
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF));
		}

		void show_split_screen(bool is_visible)
		{
			foreach (GameObject display in m_split_screen_displays)
			{
				display.SetActive(is_visible);
			}
		}

		void create_buttons(int player_idx)
		{
			m_personas.Clear();
			foreach (LeagueInfo league in GameDataProvider.loaded.leagues)
			{
				m_personas.AddRange(league.personas);
			}
			PersonaId stored = GSProxy.gameState.GetSelectedDrivers()[player_idx].base_persona_id;
			// FindIndex gives -1 when the stored driver is in no loaded league; Max turns that
			// into the first driver.
			m_selected = System.Math.Max(0, m_personas.FindIndex(p => p.id == stored));
			// player_idx counts from 0, while the title counts from 1.
			m_split_screen_title.text = "Player " + (player_idx + 1);
		}

		IEnumerator select_left() { return select(-1); }

		IEnumerator select_right() { return select(1); }

		IEnumerator select(int step)
		{
			// Adding Count keeps the sum from going negative before the modulo. With 10 drivers,
			// stepping left from 0 gives (0 - 1 + 10) % 10 = 9, the last driver.
			m_selected = (m_selected + step + m_personas.Count) % m_personas.Count;
			yield break;
		}

		PersonaId get_selected_payload() { return m_personas[m_selected].id; }

		IEnumerator set_driver_display(DriverDisplayStruct display)
		{
			// Shows the persona named in display, which is looked up by id and need not be the
			// selected driver.
			IPersona persona = LeagueManager.Instance.GetPersonaFromAnyLeagueByPersonaId(display.persona_id);
			m_driver_name.text = persona.driverName.ToUpper();
			m_car_number.text = "#" + persona.carNumberString;
			m_paintjob_prompt.SetButtonPromptText("Paint Scheme");
			m_paintjob_prompt.SetHidden(!display.display_paintjob);
			m_paintjob_prompt.UpdateData();
			yield break;
		}
	}
}
