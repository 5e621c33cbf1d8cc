/*
 * Runs the confirmation screen for one team offer and returns whether the player accepted. The
 * handler keeps the TeamDisplay and driver id from its constructor and builds a persona list in
 * mach_init. It pushes the display data and the car number sprite to the screen before the base
 * transition on plays. Accepting also asks the screen to skip its transition off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using DORNEMEX.Types;



using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.GameState;
using DORNEMEX.Utility.Coroutines;

namespace DORNEMEX.UI.Screens.Career_ContractConfirmation {
	public class Career_ContractConfirmationReturn : HandlerReturn {
		public bool accept;
	}

	public class Career_ContractConfirmationHandler : AMachScreenHandler<Career_ContractConfirmationReturn> {
		private TeamDisplay m_team_display;
		private PersonaId m_driver_num;
		private IPersonaList m_persona_list;
		/// <summary>
		/// One object is reused for both outcomes; only accept differs.
		/// </summary>
		public Career_ContractConfirmationReturn retval = new Career_ContractConfirmationReturn();

		#region public methods
		public Career_ContractConfirmationHandler( TeamDisplay displayParams, PersonaId driverNum ) : 
			base( typeof( Career_ContractConfirmation ).ToString() ) 
		{
			this.m_team_display = displayParams;
			this.m_driver_num = driverNum;
		}
		#endregion

		#region AMachScreenHandler Overrides
		protected override void mach_init() {
			base.mach_init();

			create_persona_list();
		}

		protected override IEnumerator mach_transition_on() {
			this.m_screen.DoImmediateAction<TeamDisplay>( "SetDisplay", this.m_team_display );
			// The driver id is looked up in m_persona_list, so it must belong to a team member or
			// to the custom player persona added in create_persona_list.
			this.m_screen.DoImmediateAction<Sprite>( "SetCarNum", PersonaAssetWarehouse.GetCarNumberImage( get_persona_by_id( this.m_driver_num ) ) );
			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update() {
			bool exit = false;
			while ( !exit ) {
				// Input is checked once per frame; the loop still yields one more frame after exit
				// is set.
				if ( m_input_state.ACCEPT_BTN ) {
					retval.accept = true;
					exit = true;
					SetReturnValue(this.retval);
					m_screen.SetSkipTransitionOff(true);
				} else if ( m_input_state.CANCEL_BTN ) {
					this.retval.accept = false;
					exit = true;
					SetReturnValue( this.retval );
				}
				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();
		}
		public override Career_ContractConfirmationReturn GetExitValue() { return new Career_ContractConfirmationReturn(); }
		#endregion
		#region private methods
		private IPersona get_persona_by_id( PersonaId p_id ) { 
			return this.m_persona_list.GetById(p_id);
		}

		private void create_persona_list() {
			List<IPersona> personas = new List<IPersona>();
			
			foreach ( IPersona member in m_team_display.members ) {
				personas.Add( member );
			}

			// Added after the members so that a custom player id can also be resolved by
			// get_persona_by_id.
			IPersona customPlayer = new CustomPlayerPersona();
			personas.Add( customPlayer );
			m_persona_list = new SimplePersonaList( personas );
		}
		#endregion
	}
}
