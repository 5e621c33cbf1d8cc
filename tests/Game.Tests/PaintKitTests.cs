/*
 * Drives the paint kit screens with simulated key presses and checks both the text PlayerLoop
 * renders and the game state behind it. On screen, each list item is followed by a "[Selected]" or
 * "[Unselected]" line, so most assertions match an item together with its highlight. The helpers
 * walk from the title to the make selection and into the editor. The tests then cover where the
 * selection starts, editing items through the colour, shade and decal pickers, and saving. Saving
 * is read back through the paint kit store and the car appearance manager, including after the
 * state objects are rebuilt.
 */
using DORNEMEX;
using DORNEMEX.CarManager;
using DORNEMEX.GameState;
using DORNEMEX.UI.PaintKitTextureBuilder;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PaintKitTests : Host
    {
        /// <summary>
        /// A property rather than a field, so every assertion reads the screen as it stands after
        /// the latest press.
        /// </summary>
        static string screen { get { return PlayerLoop.Screen(); } }

        /// <summary>From the title to MY DRIVER, the main menu's 8th entry: the make selection.</summary>
        void open_make_selection()
        {
            Press( KeyCode.Return );
            UntilStill( "MY DRIVER" );
            // The number of Down presses ties this helper to the menu's order, so moving a menu
            // entry means changing the count.
            for ( int i = 0; i < 5; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "CHOOSE YOUR MAKE" );
        }

        void open_paint_kit()
        {
            BootToTitle();
            open_make_selection();
            // Return accepts the selection's starting make; with no kit stored, that is the make
            // named in the header awaited below.
            Press( KeyCode.Return );
            UntilStill( "CUP SERIES CUSTOM CAR: FORD" );
        }

        [Fact]
        public void Make_selection_starts_on_the_custom_cars_make_and_returns_the_chosen_one_or_goes_back_on_cancel()
        {
            BootToTitle();
            // The kit is stored before the menu is reached, so the selection starts on this kit's
            // make instead of the first make.
            GSProxy.gameState.paintKits.Set( new PaintKit { league = LeagueType.CUP, model = CarModel.CHEVY } );
            open_make_selection();
            Assert.Contains( "FORD\n[Unselected]\nCHEVY\n[Selected]", screen );
            // Right moves one make on, and the two Lefts come back past it, which shows the
            // highlight following the arrows in both directions.
            Press( KeyCode.RightArrow );
            Assert.Contains( "TOYOTA\n[Selected]", screen );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.LeftArrow );
            Assert.Contains( "FORD\n[Selected]", screen );
            Press( KeyCode.Return );
            UntilStill( "CUP SERIES CUSTOM CAR: FORD" );
            // Cancelling the editor returns to the selection with the stored kit's make
            // highlighted again, not the make that was just opened.
            Press( KeyCode.Escape );
            UntilStill( "CHEVY\n[Selected]" );
            Press( KeyCode.Escape );
            UntilStill( "QUICK RACE" );
        }

        [Fact]
        public void Items_move_and_change_colours_pick_a_colour_then_a_shade_and_decals_come_from_their_sets()
        {
            open_paint_kit();
            Assert.Contains( "Number: 1\n[Selected]", screen );
            Assert.DoesNotContain( "Stripe 1 Start", screen );
            // Right raises the number from 1 to 2, then Down, Up and Down leave the highlight on
            // the next item, which shows the change survives moving away.
            foreach ( KeyCode key in new[] { KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.DownArrow } ) { Press( key ); }
            Assert.Contains( "Number: 2\n[Unselected]\nNumber Fill: White 3\n[Selected]", screen );

            // Return opens the colour row, starting at the item's current colour.
            Press( KeyCode.Return );
            Assert.Contains( "COLOR: White\n[Selected]", screen );
            Press( KeyCode.RightArrow );
            // Right moves to the next colour, and Return opens its shade row, which starts at 3 of
            // 5.
            Press( KeyCode.Return );
            Assert.Contains( "COLOR: Silver\n[Unselected]\nSHADE: 3 of 5\n[Selected]", screen );
            Press( KeyCode.RightArrow );
            // Escape from the shade row leaves the shade picked so far on the item while the
            // colour row stays open.
            Press( KeyCode.Escape );
            Assert.Contains( "Number Fill: Silver 4", screen );
            Assert.Contains( "COLOR: Silver\n[Selected]", screen );
            // Escape from the colour row closes the picker and restores the look the item had
            // before the picker opened, so only an accepted pick is kept.
            Press( KeyCode.Escape );
            Assert.Contains( "Number Fill: White 3\n[Selected]", screen );
            Assert.DoesNotContain( "COLOR:", screen );
            // Return, Left, Return, Return accepts a colour and then a shade, which closes the
            // picker and keeps the new look.
            foreach ( KeyCode key in new[] { KeyCode.Return, KeyCode.LeftArrow, KeyCode.Return, KeyCode.Return } ) { Press( key ); }
            Assert.Contains( "Number Fill: Pink 3\n[Selected]", screen );
            Assert.DoesNotContain( "SHADE:", screen );
            // The live layers of the car texture carry the accepted look as well, not only the
            // list text.
            Assert.Contains( PaintKitCarTextureBuilder.Instance.GetLiveCarLayers( LeagueType.CUP ), l => l.part == "Number Fill" && l.look == "Pink 3" );

            Press( KeyCode.DownArrow );
            Assert.Contains( "Hood: None\n[Selected]", screen );
            Assert.Contains( "DECAL SET: SPONSORS (1 of 3)\nDornemex | Apex Tires | Redline Energy | Summit Parts\n[Unselected]\nCHOOSE DECAL", screen );
            // After these presses, the row's bracket sits on its second decal and the row is
            // selected.
            foreach ( KeyCode key in new[] { KeyCode.Return, KeyCode.RightArrow, KeyCode.RightArrow } ) { Press( key ); }
            Assert.Contains( "Dornemex | [Apex Tires] | Redline Energy | Summit Parts\n[Selected]", screen );
            // PageDown switches to the next decal set, while the item keeps the decal that was
            // highlighted in the previous set, as the next check shows.
            Press( KeyCode.PageDown );
            Assert.Contains( "DECAL SET: GRAPHICS (2 of 3)\nFlames | Lightning Bolt | Checkered Flag | Star\n[Selected]", screen );
            Assert.Contains( "Hood: Apex Tires", screen );
            // Left after the set change lands on the set's last decal, which Return then puts on
            // the item.
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return );
            Assert.Contains( "Hood: Star\n[Selected]", screen );
            Assert.Contains( "[Star]\n[Unselected]", screen );

            for ( int i = 0; i < 5; ++i ) { Press( KeyCode.DownArrow ); }
            Assert.Contains( "Paint Scheme: None\n[Selected]", screen );
            // Choosing a scheme that has a stripe adds stripe items below it; those items were
            // absent at the start.
            Press( KeyCode.RightArrow );
            Press( KeyCode.DownArrow );
            Assert.Contains( "Paint Scheme: Single Stripe\n[Unselected]\nStripe 1 Start: White 3\n[Selected]", screen );
            // Setting the scheme back to None removes those items again, so Down now lands on the
            // base paint.
            foreach ( KeyCode key in new[] { KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.DownArrow } ) { Press( key ); }
            Assert.Contains( "Paint Scheme: None\n[Unselected]\nBase Paint: Blue 3\n[Selected]", screen );
        }

        [Fact]
        public void Save_asks_yes_keeps_the_kit_as_the_custom_car_after_a_restart_and_cancel_asks_only_with_changes()
        {
            open_paint_kit();
            // With nothing edited, Escape leaves the editor without the discard prompt.
            Press( KeyCode.Escape );
            UntilStill( "CHOOSE YOUR MAKE" );
            Assert.DoesNotContain( "Discard Changes", screen );
            Press( KeyCode.RightArrow );
            Press( KeyCode.Return );
            UntilStill( "CUSTOM CAR: CHEVY" );

            // Right changes the number to 2, and Space asks whether to save.
            Press( KeyCode.RightArrow );
            Press( KeyCode.Space );
            Assert.Contains( "SAVE PAINT JOB\nDo you want to save this paint job?\nYes\nNo", screen );
            // Cancelling the save dialog stores nothing.
            Press( KeyCode.Escape );
            Assert.DoesNotContain( "SAVE PAINT JOB", screen );
            Assert.Empty( GSProxy.gameState.paintKits.kits );
            // With an unsaved change, Escape asks to discard; Escape on that prompt returns to the
            // editor with the change still there.
            Press( KeyCode.Escape );
            Assert.Contains( "Discard Changes", screen );
            Press( KeyCode.Escape );
            Assert.Contains( "Number: 2\n[Selected]", screen );

            Press( KeyCode.Space );
            Press( KeyCode.Return, 60 );
            Assert.DoesNotContain( "SAVE PAINT JOB", screen );
            PaintKit kit = Assert.Single( GSProxy.gameState.paintKits.kits );
            Assert.Equal( CarModel.CHEVY, kit.model );
            Assert.Equal( 2, kit.values["Number"] );
            // The appearance manager returns this same kit object for the local custom Cup
            // appearance and for the career appearance.
            Assert.Same( kit, CarAppearanceManager.GetCarAppearance( CarAppearanceId.GetLocalCustomAppearanceId( LeagueType.CUP ) ) );
            Assert.Same( kit, CarAppearanceManager.GetCarAppearance( CarAppearanceId.CAREER_ID ) );
            // Escape right after saving finds no changes, so it leaves without the discard prompt.
            Press( KeyCode.Escape );
            UntilStill( "CHOOSE YOUR MAKE" );
            Assert.DoesNotContain( "Discard Changes", screen );

            // Rebuilds the player loop, the scenes and both state objects, so the checks below
            // read the kit as the boot loads it, not from the objects used above.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            GSProxy.playerState = new PlayerState();
            GSProxy.gameState = new GameState();
            BootToTitle();
            Assert.Equal( CarModel.CHEVY, CarAppearanceManager.GetCarAppearance( CarAppearanceId.GetLocalCustomAppearanceId( LeagueType.CUP ) ).model );
            open_make_selection();
            // The selection starts on the saved kit's make, and the editor reopens with its saved
            // number.
            Assert.Contains( "CHEVY\n[Selected]", screen );
            Press( KeyCode.Return );
            UntilStill( "CUSTOM CAR: CHEVY" );
            Assert.Contains( "Number: 2\n[Selected]", screen );
        }
    }
}
