/*
 * Walks into the store from the main menu and checks the product rows, the detail panel and
 * picture handling. It also opens a product's store page and leaves the store. A second test
 * checks how the platform's DLC loader lists the package files in the DLC folder and reports
 * changes. Store pages opened are counted from their [steam] log lines.
 */
using System.IO;
using DORNEMEX;
using DORNEMEX.Platform;
using DORNEMEX.UI.Screens.Common_Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : Host
    {
        /// <summary>
        /// Counts store-page log lines, so a second open would show as 2.
        /// </summary>
        int pages_opened() { return Output.FindAll( l => l.StartsWith( "[steam] store page" ) ).Count; }

        [Fact]
        public void Store_lists_the_products_and_blank_rows_skips_the_blanks_opens_the_selected_products_page_and_goes_back()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            // Six downs from QUICK RACE reach the store entry.
            for ( int i = 0; i < 6; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            // The first product's price appearing marks the store as drawn.
            UntilStill( "$2.99" );
            // Two products with a store page (the third has none yet), three blank rows; the first
            // product's name, description and price; none is shown as owned.
            string screen = PlayerLoop.Screen();
            Assert.Contains( "Night Lights Paint Pack\n[Selected]\nShort Track Pack\n[Unselected]\n[Disabled]\n[Disabled]\n[Disabled]\n"
                + "Night Lights Paint Pack\nTwelve paint schemes that glow under the lights, for every series.\n$2.99", screen );
            Assert.DoesNotContain( "Winter Testing Pack", screen );
            Assert.DoesNotContain( "PURCHASED", screen );
            var store = Object.FindObjectOfType<Common_Store>();
            var image = (Image)SerializedFields.Get( store, "m_cur_store_image" );
            // The first product's own 460-wide picture is shown.
            Assert.Equal( 460, image.sprite.texture.width );

            Press( KeyCode.DownArrow );
            Assert.Contains( "Short Track Pack\nThree short tracks with day and night events, and their challenges.\n$7.99", PlayerLoop.Screen() );
            // Its 200x200 picture is too small: the stand-in graphic shows instead.
            Assert.Same( SerializedFields.Get( store, "m_override_graphic_for_small_store_pic" ), image.sprite );
            Press( KeyCode.Return );
            Assert.Equal( 1, pages_opened() );
            // The log line carries the product's store id and name.
            Assert.Contains( "[steam] store page 3100020 Short Track Pack", Output );

            // Down from the last product stays on it: the blank rows are not selected.
            Press( KeyCode.DownArrow );
            // The selection stays on Short Track Pack, with the first disabled row after it.
            Assert.Contains( "Short Track Pack\n[Selected]\n[Disabled]", PlayerLoop.Screen() );

            Press( KeyCode.Escape );
            UntilStill( "QUICK RACE" );
            // The price is gone after leaving, so the store panel is no longer shown.
            Assert.DoesNotContain( "$7.99", PlayerLoop.Screen() );
        }

        [Fact]
        public void Dlc_packages_are_the_sorted_files_of_the_DLC_folder_at_start_up_and_a_change_is_new()
        {
            string dlc = Path.Combine( DataDir, "DLC" );
            Directory.CreateDirectory( dlc );
            // b is written before a, so the sorted result below does not come from creation order.
            File.WriteAllText( Path.Combine( dlc, "b.pak" ), "" );
            File.WriteAllText( Path.Combine( dlc, "a.pak" ), "" );
            BootToUI();
            IPlatformDLCLoader loader = PlatformProxy.platformFeatures.GetDLCLoader();
            // Listed at start-up: nothing is new since.
            Assert.False( loader.IsNewDLCAvailable() );
            File.WriteAllText( Path.Combine( dlc, "c.pak" ), "" );
            // Adding a file is reported as new before the paths are read again.
            Assert.True( loader.IsNewDLCAvailable() );
            Assert.Equal( new[] { Path.Combine( dlc, "a.pak" ), Path.Combine( dlc, "b.pak" ), Path.Combine( dlc, "c.pak" ) }, loader.GetAllDLCPaths() );
            // Reading the paths takes in the change, so the flag clears until the next change.
            Assert.False( loader.IsNewDLCAvailable() );

            // Without the folder there are none.
            Directory.Delete( dlc, true );
            // Deleting the folder also counts as a change, and the list is then empty.
            Assert.True( loader.IsNewDLCAvailable() );
            Assert.Empty( loader.GetAllDLCPaths() );
            Assert.False( loader.IsNewDLCAvailable() );
        }
    }
}
