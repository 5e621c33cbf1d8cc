/*
 * Runs the paint kit screen for one league and car model. On entry, a loading screen runs
 * get_screen_ready, which enables the texture builder, loads the screen and refreshes the option
 * flags. The update loop is a four-state machine that turns input into named screen actions:
 * colors go main → color → shade → main, and decals go main → decal → main. Any change that alters
 * the preview sets a flag, and the render texture is copied onto the live car texture at the start
 * of the next loop pass. show_appropriate_options must run after every selection change so the
 * accept button knows which picker it opens.
 */
using System;

using System.Collections;
using System.Collections.Generic;

using DORNEMEX.CarManager;



using DORNEMEX.UI.MachUI;

using DORNEMEX.UI.PaintKitTextureBuilder;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.ElementControllers;

using DORNEMEX.UI.Screens.Popups;
using DORNEMEX.UI.Screens.Common_LoadingAssets;

using DORNEMEX.Types;
using DORNEMEX.Utility;

using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Common_PaintKit
{		
/// <summary>
/// Result handed back when the screen closes. EXIT is the only value, and it is also the enum
/// default, so every exit path reports EXIT.
/// </summary>
public class Common_PaintKitReturn : HandlerReturn
{
		public enum ReturnValue
		{
				EXIT,
		}

		public ReturnValue selection;
}

public class Common_PaintKitHandler : AMachScreenHandler<Common_PaintKitReturn>
{
		public enum PaintKitState
		{
				MAIN_MODE,
				PICK_COLOR,//color first
				PICK_SHADE,//then shade
				PICK_DECAL,//(if applicable) decal gets selected
		}
		/// <summary>
		/// Starts at MAIN_MODE, the enum's default value, so the loop begins in the option list.
		/// </summary>
		PaintKitState m_state;
		
		LeagueType m_league_type;
		CarModel m_car_model;

		/// <summary>
		/// Holds the last pinstripe payload seen, so the pinstripe colors are shown or hidden only
		/// when that payload changes. It starts at -1, the value that means hide, so the first
		/// refresh sends nothing if the payload is still -1.
		/// </summary>
		int last_known_pinstripe_mode = -1;
		/// <summary>
		/// Both flags are set only by show_appropriate_options. In main mode, accept checks the
		/// color flag before the sprite flag.
		/// </summary>
		bool a_button_selects_color;
		bool a_button_selects_sprite;
		
	    /// <summary>
	    /// Set whenever the preview may have changed and cleared once the copy runs, so several
	    /// changes in one pass cause a single copy.
	    /// </summary>
	    bool m_update_car_on_next_update = false;
	
		/// <summary>
		/// The screen is looked up by the full type name of Common_PaintKit.
		/// </summary>
		public Common_PaintKitHandler (LeagueType league, CarModel car_model) : base (typeof(Common_PaintKit).ToString())
		{
				m_league_type = league;
				m_car_model = car_model;
		}
		
		/// <summary>
		/// The order matters: the texture builder is enabled for this single league and model
		/// before LoadPaintKit runs, and the flags are refreshed only after the screen has loaded.
		/// </summary>
		IEnumerator get_screen_ready()
		{
				yield return PaintKitCarTextureBuilder.Instance.EnablePaintKit(new LeagueType[]{m_league_type}, new CarModel[]{m_car_model}, PaintKitCarTextureBuilder.PaintkitMode.Singleplayer);
				yield return m_screen.DoAction ("LoadPaintKit", new CommonPaintKitParams(m_league_type, m_car_model));
				yield return show_appropriate_options ();
		}
		
		protected override IEnumerator mach_transition_on ()
		{
				// The loading handler drives get_screen_ready, so the base transition starts only
				// after loading has finished.
				Common_LoadingAssetsHandler loading_assets_handler = new Common_LoadingAssetsHandler (get_screen_ready(), "LOADING ASSETS . . .");
				yield return MachUIWindowManager.DoScreen (loading_assets_handler);
				
				yield return base.mach_transition_on ();
		}
		
		protected override IEnumerator mach_transition_off ()
		{
				// This method contains no yield, so DisablePaintKit runs as soon as the transition
				// is requested, before the base enumerator is stepped at all.
				PaintKitCarTextureBuilder.Instance.DisablePaintKit();
				return base.mach_transition_off ();
		}
		
		protected override IEnumerator mach_update ()
		{
				bool should_exit = false;
				while (!should_exit)
				{
						if(m_update_car_on_next_update)
						{
						    //Done in the update call because doing it right away caused errors with GPU graphic memory.
						    PaintKitCarTextureBuilder.Instance.CopyRenderTextureToLiveCarTexture();
						    m_update_car_on_next_update = false;
						}

						if (m_state == PaintKitState.MAIN_MODE)
						{
								// This is an else-if chain, so at most one input is acted on per
								// pass.
								if (m_input_state.ACCEPT_BTN)
								{
										// When the selection has both a color swatch and a sprite
										// selector, the color picker wins.
										if (a_button_selects_color)
										{
												ClearInput();
												// true is passed when entering from the main list;
												// false is passed when backing out of the shade
												// picker.
												yield return m_screen.DoAction ("ModifyPaintColor", true);
												m_state = PaintKitState.PICK_COLOR;
										}
										else if(a_button_selects_sprite)
										{
												//You must stay subscribed to the sprite list selector even if you're navigating items because list manipulation causes de-subs.
												yield return m_screen.DoAction ("ModifyDecal");
												m_state = PaintKitState.PICK_DECAL;
										}		
								}
								else if (m_input_state.CANCEL_BTN)
								{
										// The discard prompt appears only if the screen reports
										// changes. Otherwise cancel exits at once.
										if (m_screen.GetValue<bool>("HaveMadeChanges"))
										{
												Popups.MachPopup.MachPopupHandler popupHandler = new Popups.MachPopup.MachPopupHandler (
														"Discard Changes",
														"Are you sure you would like to discard your changes?",
														"Discard", "Cancel", true);
												yield return MachUIWindowManager.DoScreen (popupHandler);
												if (popupHandler.GetReturnValue().accept)
												{
														// Declining the popup leaves the handler in
														// MAIN_MODE with nothing reverted.
														should_exit = exit_screen (Common_PaintKitReturn.ReturnValue.EXIT);
												}
										}
										else
										{
												should_exit = exit_screen (Common_PaintKitReturn.ReturnValue.EXIT);
										}
								}
								else if (m_input_state.ALT1_BTN)
								{
										// Only if the popup is accepted does the screen's
										// SavePaintKit action run, followed by MemCardSystem.Save.
										// Answering No skips both.
										Popups.MachPopup.MachPopupHandler popupHandler = new Popups.MachPopup.MachPopupHandler (
												"SAVE PAINT JOB",
												"Do you want to save this paint job?",
												"Yes", "No", true);
										
										yield return MachUIWindowManager.DoScreen (popupHandler);
										if (popupHandler.GetReturnValue().accept)
										{
												yield return m_screen.DoAction ("SavePaintKit");
												yield return MemCardSystem.Save ();
										}
								}
								else if (m_input_state.UP)
								{
										// Up and down only move the selection and refresh the
										// flags. They do not request a car update, unlike left and
										// right, which change the value.
										yield return m_screen.DoAction ("SelectUp");
										yield return show_appropriate_options ();
								}
								else if (m_input_state.DOWN)
								{
										yield return m_screen.DoAction ("SelectDown");
										yield return show_appropriate_options ();
								}
								else if (m_input_state.RIGHT)
								{
										yield return m_screen.DoAction ("SelectRight");
										yield return show_appropriate_options ();
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.LEFT)
								{
										yield return m_screen.DoAction ("SelectLeft");
										yield return show_appropriate_options ();
										m_update_car_on_next_update = true;
								}
						}
						else if (m_state == PaintKitState.PICK_COLOR)
						{
								// Accept moves on to the shade step and refreshes the car preview.
								if (m_input_state.ACCEPT_BTN)
								{
										ClearInput();
										yield return m_screen.DoAction ("ModifyPaintShade");
										m_state = PaintKitState.PICK_SHADE;
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.CANCEL_BTN)
								{
										// Cancel reverts the color, refreshes the flags and
										// returns to the main list.
										ClearInput();
										yield return m_screen.DoAction ("CancelModifyingPaintColor");
										yield return show_appropriate_options ();
										m_state = PaintKitState.MAIN_MODE;
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.RIGHT)
								{
										yield return m_screen.DoAction ("PickColorRight");
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.LEFT)
								{
										yield return m_screen.DoAction ("PickColorLeft");
										m_update_car_on_next_update = true;
								}
						}
						else if (m_state == PaintKitState.PICK_SHADE)
						{	
								// Accept commits color and shade, then returns to the main list
								// without requesting a texture copy.
								if (m_input_state.ACCEPT_BTN)
								{
										ClearInput();
										yield return m_screen.DoAction ("AcceptModifyingPaintColor");
										yield return show_appropriate_options ();
										m_state = PaintKitState.MAIN_MODE;
								}
								else if (m_input_state.CANCEL_BTN)
								{
										// Cancel from the shade step goes back one step to the
										// color picker, not to the main list.
										ClearInput();
										yield return m_screen.DoAction ("ModifyPaintColor", false);
										m_state = PaintKitState.PICK_COLOR;
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.RIGHT)
								{
										yield return m_screen.DoAction ("PickShadeRight");
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.LEFT)
								{
										yield return m_screen.DoAction ("PickShadeLeft");
										m_update_car_on_next_update = true;
								}
						}
						else if (m_state == PaintKitState.PICK_DECAL)
						{	
								// In decal mode, accept and cancel use immediate actions. The
								// bumpers only switch decal sets and do not request a car update.
								if (m_input_state.ACCEPT_BTN)
								{
										ClearInput();
										m_screen.DoImmediateAction ("AcceptDecalSelect");
										yield return show_appropriate_options ();
										m_state = PaintKitState.MAIN_MODE;
								}
								else if (m_input_state.CANCEL_BTN)
								{
										//exit without applying

										ClearInput();
										m_screen.DoImmediateAction ("CancelDecalSelect");
										yield return show_appropriate_options ();
										m_state = PaintKitState.MAIN_MODE;
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.RIGHT)
								{
										yield return m_screen.DoAction ("PickDecalRight");
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.LEFT)
								{
										yield return m_screen.DoAction ("PickDecalLeft");
										m_update_car_on_next_update = true;
								}
								else if (m_input_state.RIGHT_BUMPER)
								{
										m_screen.DoImmediateAction ("NextDecalSet");
								}
								else if (m_input_state.LEFT_BUMPER)
								{
										m_screen.DoImmediateAction ("PrevDecalSet");
								}
						}

						// Input is cleared every pass so a press is handled once, then the loop
						// yields once before polling again.
						ClearInput();

						yield return null;
				}
		}
				
		/// <summary>
		/// Example: if the pinstripe payload reads 2 while the stored value is -1,
		/// ShowPinstripeColors is called and 2 is stored. Another 2 sends nothing, and a later -1
		/// calls HidePinstripeColors.
		/// </summary>
		IEnumerator show_appropriate_options()
		{
				m_screen.DoImmediateAction ("ShowDecalMode");
				

				// PINSTRIPE_ID is the key used to ask the screen for the current pinstripe
				// payload.
				int id = m_screen.GetValue<string, int> ("GetPayloadById", Common_PaintKitConstants.PINSTRIPE_ID);
				if (id != last_known_pinstripe_mode)
				{
						if (id == -1)
						{
								m_screen.DoImmediateAction("HidePinstripeColors");
						}
						else
						{
								m_screen.DoImmediateAction("ShowPinstripeColors");
						}
						last_known_pinstripe_mode = id;
				}

				yield return m_screen.DoAction ("HideShowAButtonPrompt");
				
				// These two flags decide what accept does in MAIN_MODE. When neither is true,
				// accept does nothing.
				if (m_screen.GetValue<bool> ("DoesCurrentSelectionHaveSpriteSelector"))
				{
						a_button_selects_sprite = true;
				}
				else
				{
						a_button_selects_sprite = false;
				}
				
				if (m_screen.GetValue<bool> ("DoesCurrentSelectionHaveColorSwatch"))
				{
						a_button_selects_color = true;
				}
				else
				{
						a_button_selects_color = false;
				}
		}
		
		/// <summary>
		/// The selection is left at its default, EXIT.
		/// </summary>
		public override Common_PaintKitReturn GetExitValue ()
		{
				return new Common_PaintKitReturn ();
		}
		
		/// <summary>
		/// Stores the result and returns true, so the caller can assign the result straight to
		/// should_exit.
		/// </summary>
		bool exit_screen (Common_PaintKitReturn.ReturnValue return_value)
		{
				Common_PaintKitReturn r = new Common_PaintKitReturn ();
				r.selection = return_value;
				
				SetReturnValue (r);
				
				return true;
		}
}

/// <summary>
/// The argument passed to the screen's LoadPaintKit action.
/// </summary>
public struct CommonPaintKitParams
{
		public LeagueType league_type;
		public CarModel car_model;
		
		public CommonPaintKitParams(LeagueType league, CarModel car)
		{
				league_type = league;
				car_model = car;
		}
}
/// <summary>
/// String ids for the paint kit options. PINSTRIPE_ID is the one this handler uses, as the lookup
/// key for GetPayloadById.
/// </summary>
public class Common_PaintKitConstants
{
		public const string CAR_NUMBER_ID = "Number";
		public const string CAR_NUMBER_COLOR_ID = "Number Fill";
		public const string DECAL_1_ID = "Hood";
		public const string DECAL_2_ID = "Decklid";
		public const string DECAL_3_ID = "Rear TV";
		public const string DECAL_4_ID = "Rear Wheel";
		public const string DECAL_5_ID = "Rear Quarter";
		public const string PINSTRIPE_ID = "Paint Scheme";
		public const string PINSTRIPE_1_START_COLOR_ID = "Stripe 1 Start";
		public const string PINSTRIPE_1_END_COLOR_ID = "Stripe 1 End";
		public const string PINSTRIPE_2_START_COLOR_ID = "Stripe 2 Start";
		public const string PINSTRIPE_2_END_COLOR_ID = "Stripe 2 End";
		public const string PINSTRIPE_3_START_COLOR_ID = "Stripe 3 Start";
		public const string PINSTRIPE_3_END_COLOR_ID = "Stripe 3 End";
		public const string BASE_COLOR_ID = "Base Paint";
		public const string RIM_COLOR_ID = "Rim Style";
		public const string BUFFER1_ID = "Buffer Bar 1";
		public const string BUFFER2_ID = "Buffer Bar 2";
		public const string BUFFER3_ID = "Buffer Bar 3";
		public const string BUFFER4_ID = "Buffer Bar 4";
		public const string BUFFER5_ID = "Buffer Bar 5";
		public const string BUFFER6_ID = "Buffer Bar 6";
		public const string BUFFER7_ID = "Buffer Bar 7";
		public const string BUFFER8_ID = "Buffer Bar 8";
		public const string BUFFER9_ID = "Buffer Bar 9";
		public const string BUFFER10_ID = "Buffer Bar 10";
	
}
}
