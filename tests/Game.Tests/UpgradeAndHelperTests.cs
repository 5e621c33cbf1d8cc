/*
 * Boots to the UI, then checks the upgrade catalogue loaded from the game data (type counts, price
 * order, prerequisite links and deltas) and several UI helpers. These are the font provider, the
 * split-screen season update's accept prompt, the verified-name badge that shrinks the font to
 * fit, and the paint kit that swaps the live texture onto the car on show. Components built from
 * resources are reached through their private serialized fields with SerializedFields.Get.
 */
using System.Collections.Generic;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.CarManager;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.PaintKitTextureBuilder;
using DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate;
using DORNEMEX.UpgradeData;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UpgradeAndHelperTests : Host
    {
        [Fact]
        public void The_upgrade_catalogue_loads_with_the_game_data_counts_by_type_sorts_by_price_and_names_its_prerequisites()
        {
            BootToUI();
            UpgradeList upgrades = GSProxy.gameState.GetGameDataProvider().upgradeList;
            // Six upgrades in all, two of them ENGINE and one MOMENTUM.
            Assert.Equal( 6, upgrades.Count );
            Assert.Equal( 2, upgrades.FindCountByUpgradeType( UpgradeType.ENGINE ) );
            Assert.Equal( 1, upgrades.FindCountByUpgradeType( UpgradeType.MOMENTUM ) );

            var by_price = upgrades.Cast<UpgradeInfo>().ToList();
            // SortByPrice orders by ascending price, so MOMENTUM comes first and ENGINE II last.
            by_price.Sort( UpgradeInfo.SortByPrice );
            Assert.Equal( new[] { "MOMENTUM", "PIT I", "ENGINE I", "SUSP I", "AERO I", "ENGINE II" }, by_price.Select( u => u.shortName ) );

            // "<NULL>" in the data is the sentinel: an id read apart from it still equals it.
            var engine_2 = (UpgradeInfo)upgrades.GetById( new UpgradeId { value = "engine_2" } );
            Assert.True( engine_2.hasPrerequisite );
            // The prerequisite id resolves through GetById to an upgrade that has none of its own,
            // so the chain is one step long.
            Assert.Equal( "Street Engine Tune", upgrades.GetById( engine_2.prerequisite ).upgradeName );
            Assert.False( upgrades.GetById( engine_2.prerequisite ).hasPrerequisite );
            // The deltas are cast to CarUpgradeDeltas to read power_factor, compared exactly as a
            // float.
            Assert.Equal( 0.05f, ( (CarUpgradeDeltas)engine_2.upgradeDeltas ).power_factor );
            IUpgradeInfo momentum = upgrades.GetById( UpgradeId.MOMENTUM_UPGRADE_ID );
            Assert.Equal( UpgradeType.MOMENTUM, momentum.type );
            Assert.True( momentum.hasPrerequisite );
        }

        [Fact]
        public void The_UI_helpers_badge_a_verified_name_give_prompts_the_platforms_images_and_fonts_and_paint_the_car_on_show()
        {
            BootToUI();
            Assert.Equal( "regular", DORNEMEXFontProvider.Instance.regularFont.name );
            Assert.Equal( 1f, DORNEMEXFontProvider.Instance.regularWhiteColor.r );

            // The split-screen update as the UI state machine opens it: its prompt shows the
            // accept image of the platform (Steam: the Xbox set), its displays a user's name.
            var screen = Object.Instantiate( Resources.Load<GameObject>( typeof( SplitScreen_RollingSeasonUpdate ).ToString() ) );
            // The prompt and its icon are private fields, so they are read by name.
            var accept = (MUI_ButtonPrompt)SerializedFields.Get( screen.GetComponent<SplitScreen_RollingSeasonUpdate>(), "m_accept_button" );
            Assert.Equal( "XBONE_A", ( (Image)SerializedFields.Get( accept, "m_icon" ) ).sprite.name );

            var display = screen.GetComponentInChildren<RollingSeasonPointsDisplay>();
            var name = (DORNEMEXVerifiedAccountText)SerializedFields.Get( display, "m_player_name" );
            display.Set_Player_Name( "VeryLongVerifiedDriver", true );
            // 300 wide less the badge's 32 × 11/14 ≈ 25: 22 glyphs at half a size each fit at 24.
            var text = name.GetComponent<Text>();
            Assert.Equal( 24, text.fontSize );
            var badge = name.GetComponentInChildren<Image>();
            Assert.Equal( "VeryLongVerifiedDriver", name.GetText() );
            Assert.True( badge.gameObject.activeInHierarchy );
            // The badge scales with the font: 32 × 11/14 ≈ 25.14 at size 32, times 24/32 at size
            // 24 ≈ 18.86.
            Assert.Equal( 32f * 11f / 14f * 24f / 32f, badge.rectTransform.sizeDelta.x, 3 );
            // The badge sits right after the text's preferred width.
            Assert.Equal( text.preferredWidth, badge.rectTransform.anchoredPosition.x );
            display.Set_Player_Name( "Guest", false );
            Assert.False( badge.gameObject.activeInHierarchy );
            // An unverified name hides the badge and restores size 32.
            Assert.Equal( 32, text.fontSize );

            // The paint kit puts the car's live texture on the body of the car on show; the
            // swapped materials are copies, destroyed with the car.
            var car = GameObject.Find( "PaintKitCar" );
            // Kept from before the swap, to show afterwards that the original shared material
            // gained no texture.
            Material shared_body = car.GetComponent<Renderer>().sharedMaterials[0];
            var enable = PaintKitCarTextureBuilder.Instance.EnablePaintKit( new[] { LeagueType.TRUCK }, new[] { CarModel.FORD }, PaintKitCarTextureBuilder.PaintkitMode.Singleplayer );
            // The enabling coroutine is drained here with no frames passing.
            while ( enable.MoveNext() ) { }
            Material[] worn = car.GetComponent<Renderer>().sharedMaterials;
            Assert.Equal( "PaintKitLive_TRUCK_FORD", worn[0].mainTexture.name );
            Assert.Null( worn[1].mainTexture );
            Assert.Null( shared_body.mainTexture );
            Object.Destroy( car );
            // A destroyed UnityEngine.Object converts to false, so these show that the copied
            // materials went with the car.
            Assert.False( worn[0] );
            Assert.False( worn[1] );
            PaintKitCarTextureBuilder.Instance.DisablePaintKit();
        }
    }
}
