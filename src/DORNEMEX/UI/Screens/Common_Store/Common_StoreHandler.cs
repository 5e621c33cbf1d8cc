/*
 * Runs the store screen's input loop. If the marketplace lists no products it leaves at once with
 * an empty return; otherwise it forwards accept, up and down to the screen's registered actions
 * until cancel is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_Store
{
	public class Common_StoreReturn : HandlerReturn
	{
		public enum STATE
		{
			NONE
		}

		public STATE next_state;
	}

    public class Common_StoreHandler : AMachScreenHandler< Common_StoreReturn >
    {
        public Common_StoreHandler()
            : base(typeof(Common_Store).ToString())
		{}

		protected override IEnumerator mach_transition_on()
		{
			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update()
		{
			bool	should_exit = false;

			// Checked once on entry. With no products the loop body never runs and the handler
			// exits as cancel would.
			if( PlatformProxy.platformUserFeatures.GetMarketplace().GetProducts().Length <= 0 )
			{
				SetReturnValue( new Common_StoreReturn() );
				m_trans_off_waits_for_next_screen = false;
				should_exit = true;
			}

			while( !should_exit )
			{
				// update_yield may set did_yield; when nothing yielded on this pass, the loop
				// waits one frame at the bottom so it does not spin within a frame.
				bool	did_yield = false;
				if( m_input_state.ACCEPT_BTN )
				{
                    yield return update_yield( m_screen.DoAction( "SelectStoreItem" ), ref did_yield );
				}
				else if( m_input_state.CANCEL_BTN )
				{
					SetReturnValue( new Common_StoreReturn() );
					m_trans_off_waits_for_next_screen = false;
					should_exit = true;
				}
					
				else if( m_input_state.UP )
				{
                    yield return update_yield( m_screen.DoAction( "SelectUp" ), ref did_yield );
					// After the menu moves, the new selection is pushed to the preview panel.
					display_store_items();
				}

                else if (m_input_state.DOWN)
				{
                    yield return update_yield( m_screen.DoAction( "SelectDown" ), ref did_yield );
					display_store_items();
				}

				if( !did_yield )
				{
					yield return null;
				}
			}
		}

		public override Common_StoreReturn GetExitValue()
		{ 
			return new Common_StoreReturn();
		}

		private void display_store_items()
		{
			// Two round trips through the screen's message registry. A blank row's -1 is passed on
			// and then ignored by SetStoreData's range check.
			int selected_item = m_screen.GetValue< int >( "GetSelectedPayload" );
            m_screen.DoImmediateAction( "SetStoreData", selected_item );
		}
    }
}
