/*
 * Builds the store screen from the platform marketplace's product list. At init it registers
 * message handlers, creates a fixed pool of buttons, one per visible menu row, and turns each
 * product into a STORE_ITEM plus a menu data element whose payload is that product's index. The
 * paired handler drives the screen only through the registered message names: it moves the
 * selection, then reads the selected payload back to refresh the preview panel through
 * set_store_data. m_has_store_items gates every vertical menu call, because an empty marketplace
 * leaves the menu uninitialized. Accepting an item opens that product's page on the marketplace.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Common_Store
{
	public class Common_Store : AMachScreen
	{
		// INTERNAL DATA STRUCTURES __________________________________________________

		// The important info about an item in the store
		public class STORE_ITEM
		{
			/// <summary>
			/// Built in update_store from the product texture; set_store_data reads this sprite's
			/// texture size to choose between it and the override graphic.
			/// </summary>
			public Sprite						store_image;
			public string						store_title; 
			public string						store_info;
			public string						store_price;
			/// <summary>
			/// Handed to the marketplace's ViewProductPage when this item is accepted.
			/// </summary>
			public MarketplaceProductPlatformId	product_platform_id;
		}

		// UNITY INSPECTOR VARIABLES ___________________________________________________

		[SerializeField]
		private MachStoreVerticalMenuController		m_vertical_menu;
		/// <summary>
		/// Cloned once per visible menu row in mach_init; the clones are reused for every rebuild
		/// of the list.
		/// </summary>
		[SerializeField]
		private Mach_DLCButton						m_button_prefab;
		[SerializeField]
		private Transform							m_button_attach_point;

		/// <summary>
		/// Shown in the preview instead of the product image when that image is under 240 pixels in
		/// both width and height.
		/// </summary>
		[SerializeField]
		private Sprite                              m_override_graphic_for_small_store_pic;

		[SerializeField]
		private Image								m_cur_store_image;
		[SerializeField]
		private Text								m_cur_store_title;
		[SerializeField]
		private Text								m_cur_store_info;
		[SerializeField]
		private Text								m_cur_store_price;
		[SerializeField]
		private MUI_ButtonPrompt					m_store_button_prompt;

		[SerializeField]
		private Animator							m_screen_animator;

		// PRIVATE VARIABLES ___________________________________________________________

		// animations
		private DORNEMEXAnimator                         store_screen_transition_on;
		/// <summary>
		/// Both transition animators are built once in mach_init and replayed on every transition.
		/// </summary>
		private DORNEMEXAnimator                         store_screen_transition_off;

		// misc member vars
		private List<MachStoreMenuDataElement>		m_store_menu_data_list = new List<MachStoreMenuDataElement>();
		/// <summary>
		/// Button pool sized to the menu's visible rows. update_store refills only the data list
		/// and passes this same pool to Initialize.
		/// </summary>
		private List<Mach_DLCButton>				m_store_menu_display_list = new List<Mach_DLCButton>();
		/// <summary>
		/// Stays false until update_store finds at least one product; selection, payload and
		/// transition calls check it because the menu is never initialized for an empty store.
		/// </summary>
		private bool								m_has_store_items;
		/// <summary>
		/// Indexed by the payload of each real menu element; blank filler elements carry -1 and
		/// have no entry here.
		/// </summary>
		private List<STORE_ITEM>					m_store_items = new List<STORE_ITEM>();

		// PRIVATE FUNCTIONS _______________________________________________________

		// update the data being displayed on the small window
		private void set_store_data( int store_idx )
		{
			// Out-of-range indexes leave the preview unchanged. This includes the -1 payload of
			// filler rows and of an empty store.
			if( store_idx >= 0 && store_idx < m_store_items.Count )
			{
				// Example: a 200x200 texture gets the override graphic, while 200x300 or 240x240
				// shows the product image, since both sides must be under 240.
				if( m_store_items[ store_idx ].store_image.texture.width < 240 &&
					m_store_items[ store_idx ].store_image.texture.height < 240 )
				{
					m_cur_store_image.sprite = m_override_graphic_for_small_store_pic;
				}
				else
				{
					m_cur_store_image.sprite = m_store_items[ store_idx ].store_image;
				}
				m_cur_store_title.text = m_store_items[ store_idx ].store_title;
				m_cur_store_info.text = m_store_items[ store_idx ].store_info;
				m_cur_store_price.text = m_store_items[ store_idx ].store_price;
			}
		}

		private IEnumerator select_up()
		{
			if( m_has_store_items )
			{
				yield return m_vertical_menu.SelectUp();
			}
		}

		private IEnumerator select_down()
		{
			if( m_has_store_items )
			{
				yield return m_vertical_menu.SelectDown();
			}
		}

		// gets the selected data value of this screens vertical button list
		private int get_selected_payload()
		{
			if( m_has_store_items )
			{
				// The payload is the product index set by make_data_element, or -1 on a blank
				// filler row.
				return m_vertical_menu.GetSelectedPayload< int >();
			}

			// -1 fails set_store_data's range check, so an empty store leaves the preview as it
			// was.
			return -1;
		}

		private IEnumerator select_store_item()
		{
			if( m_has_store_items )
			{
				int	selected_item = get_selected_payload();

				// A blank filler row yields -1 and fails this check, so accepting on it does
				// nothing.
				if( selected_item >= 0 && selected_item < m_store_items.Count )
				{
					STORE_ITEM	selected_elem = m_store_items[ selected_item ];

					yield return PlatformProxy.platformUserFeatures.GetMarketplace().ViewProductPage( selected_elem.product_platform_id );
				}
			}
		}

		private Mach_DLCButton instantiate_vertical_button()
		{
			Mach_DLCButton	ret_val = Object.Instantiate( m_button_prefab );

			// SetParent keeps the world position by default, so local position and scale are reset
			// afterwards to sit the button at the attach point's origin at unit scale.
			ret_val.transform.SetParent( m_button_attach_point );
			ret_val.transform.localPosition = Vector3.zero;
			ret_val.transform.localScale = Vector3.one;

			return ret_val;
		}

		private MachStoreMenuDataElement make_data_element( string title, Sprite store_pic, bool purchased, int payload )
		{
			// The payload's string form doubles as the element id, which is why update_store's
			// match id "0" selects the first product.
			MachStoreMenuDataElement	ret_val = new MachStoreMenuDataElement( payload.ToString(), title, store_pic, purchased, true, true, true );
			ret_val.SetPayload( payload );

			return ret_val;
		}

		private MachStoreMenuDataElement make_blank_data_element()
		{
			// Filler with an empty id and title and no image; its -1 payload marks the row as not
			// a product for anything reading the selection.
			MachStoreMenuDataElement	ret_val = new MachStoreMenuDataElement( string.Empty, string.Empty, null, false, false, false, true );
			ret_val.SetPayload( -1 );

			return ret_val;
		}

		// INTERFACE IMPLEMENATION __________________________________________________

		protected override IEnumerator mach_transition_on()
		{
			// update the preview area
			set_store_data( get_selected_payload() );
			// The prompt names whichever marketplace the platform reports.
			m_store_button_prompt.SetButtonPromptText( "View on the " + PlatformProxy.platformUserFeatures.GetMarketplace().GetMarketplaceName() );

			// play graphical decorations
			m_anim_system.PlayDecoration( store_screen_transition_on );

			// The menu only transitions once Initialize has run, which requires at least one
			// product.
			if( m_has_store_items )
			{
				yield return m_vertical_menu.TransitionOn();
			}
		}

		protected override IEnumerator mach_transition_off()
		{
			// play graphical decorations
			m_anim_system.PlayDecoration( store_screen_transition_off );

			if( m_has_store_items )
			{
				yield return m_vertical_menu.TransitionOff();
			}
		}

		private void update_store()
		{
			MarketplaceProduct[]	mktp_items = PlatformProxy.platformUserFeatures.GetMarketplace().GetProducts();
			// Both lists are cleared so a repeated call rebuilds rather than appends; the button
			// pool is kept.
			m_store_menu_data_list.Clear();
			m_store_items.Clear();

			for( int i = 0; i < mktp_items.Length; ++i )
			{
				STORE_ITEM store_data = new STORE_ITEM();
				// The sprite covers the whole texture and has a centred pivot.
				store_data.store_image = Sprite.Create( mktp_items[ i ].image, new Rect( 0.0f, 0.0f, mktp_items[i].image.width, mktp_items[i].image.height ), new Vector2( 0.5f, 0.5f ) );
				store_data.store_title = mktp_items[ i ].name;
				store_data.store_info = mktp_items[ i ].description;
				store_data.store_price = mktp_items[ i ].price;
				store_data.product_platform_id = mktp_items[ i ].id;

				bool purchased = false;

				m_store_items.Add( store_data );

				// Payload i ties this menu row back to m_store_items[i].
				m_store_menu_data_list.Add( make_data_element( mktp_items[ i ].name, store_data.store_image, purchased, i ) );
			}

			// Example: with 2 products and 5 visible rows, 3 blank elements are appended so that
			// every pooled button has data.
			if( m_store_menu_data_list.Count < m_vertical_menu.GetVisibleListSize() )
			{
				int		space_fill_len = m_vertical_menu.GetVisibleListSize() - m_store_menu_data_list.Count;

				for( int i = 0; i < space_fill_len; ++i )
				{
					m_store_menu_data_list.Add( make_blank_data_element() );
				}
			}

			// Matches the id of the first product's element, which was made from payload 0.
			string	match_id = "0";

			// The preview starts on the first product; with no products the index-0 check fails
			// and nothing changes.
			set_store_data( 0 );
			// With no products the menu is never initialized, and the flag keeps every later menu
			// call away from it.
			if( mktp_items.Length > 0 )
			{
				m_vertical_menu.Initialize( m_store_menu_data_list, m_store_menu_display_list, match_id, m_anim_system );
				m_has_store_items = true;
			}
			else
			{
				m_has_store_items = false;
			}
		}

		protected override void mach_init()
		{
			// Cleared before update_store so that every gated call stays off until products are
			// confirmed.
			m_has_store_items = false;

			// register action to be run when get message
			m_msg_handler_registry.RegisterAction( "SelectDown", select_down );
			m_msg_handler_registry.RegisterAction( "SelectUp", select_up );
			// These strings must match the names the handler sends. SetStoreData runs
			// synchronously, GetSelectedPayload returns a value, and the rest run as coroutines.
			m_msg_handler_registry.RegisterImmediateAction< int >( "SetStoreData", set_store_data );
			m_msg_handler_registry.RegisterRequest< int >( "GetSelectedPayload", get_selected_payload );
			m_msg_handler_registry.RegisterAction( "SelectStoreItem", select_store_item );

			// create list of button prefabs to populate later
			for( int i = 0; i < m_vertical_menu.GetVisibleListSize(); ++i )
			{
				// The pool has to exist before update_store, which passes it to Initialize.
				m_store_menu_display_list.Add( instantiate_vertical_button() );
			}

			// ask for store listings
			update_store();

			// cache certain decorative animations
			store_screen_transition_on = new DORNEMEXAnimator( m_screen_animator, "MachNews_TransitionOn", false );
			// Cached here so that each transition replays the same animator instead of building a
			// new one.
			store_screen_transition_off = new DORNEMEXAnimator( m_screen_animator, "MachNews_TransitionOff", false );
		}
	}
}
