/*
 * Runs the make selection screen. Before the base transition, it sends SetMake with the car model
 * it was given. The loop then scrolls on left and right, stores the selected payload on accept,
 * and stores a default return on cancel. GetMake turns the stored choice into a CarModel.
 */
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.UI.MachUI;

using DORNEMEX.CarManager;

namespace DORNEMEX.UI.Screens.Common_PaintKitMakeSelect
{
	//returns make selected
	public class Common_PaintKitMakeSelectReturn : HandlerReturn
	{
		public Common_PaintKitMakeSelectReturnValue selection;

        /// <summary>
        /// Any value not listed maps to FORD. A return created on cancel holds the enum's default
        /// value, so it also maps to FORD unless that default is one of the three listed cases.
        /// </summary>
        public CarModel GetMake()
        {
            switch (selection)
            {
                case Common_PaintKitMakeSelectReturnValue.FORD:
                    return CarModel.FORD;
                case Common_PaintKitMakeSelectReturnValue.CHEVY:
                    return CarModel.CHEVY;
                case Common_PaintKitMakeSelectReturnValue.TOYOTA:
                    return CarModel.TOYOTA;
                default:
                    return CarModel.FORD;
            }
        }
	}
	
	public class Common_PaintKitMakeSelectHandler : AMachScreenHandler<Common_PaintKitMakeSelectReturn>
	{
		private CarModel m_model;
		
		public Common_PaintKitMakeSelectHandler (CarModel model)
			: base (typeof(Common_PaintKitMakeSelect).ToString())
		{
			m_model = model;
		}

		protected override IEnumerator mach_transition_on ()
		{
			// The list is built before the base transition, so it already holds the right
			// selection when it appears.
			m_screen.DoImmediateAction<CarModel>("SetMake", m_model);
			yield return base.mach_transition_on ();
		}

		protected override IEnumerator mach_update ()
		{
			bool should_exit = false;
			while (!should_exit)
			{
				if (m_input_state.ACCEPT_BTN)
				{
					ClearInput();
					
					Common_PaintKitMakeSelectReturn ret = new Common_PaintKitMakeSelectReturn();

					ret.selection = m_screen.GetValue<Common_PaintKitMakeSelectReturnValue>("GetSelectedPayload");
					SetReturnValue (ret);
					should_exit = true;
				}
				else if (m_input_state.CANCEL_BTN)
				{
						ClearInput();
						SetReturnValue(new Common_PaintKitMakeSelectReturn());
						should_exit = true;
				}
				else if (m_input_state.LEFT)
				{
						ClearInput();
						yield return m_screen.DoAction("SelectLeft");
				}
				else if (m_input_state.RIGHT)
				{
						ClearInput();
						yield return m_screen.DoAction("SelectRight");
				}
				else
				{
					// The loop yields an empty frame only when there is no input. After a scroll,
					// the awaited action is the only wait.
					yield return null;
				}
			}
		}
		
		public override Common_PaintKitMakeSelectReturn GetExitValue ()
		{
			return new Common_PaintKitMakeSelectReturn ();
		}

	}	
	
}//namespace
