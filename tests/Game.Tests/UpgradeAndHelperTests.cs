using System.Collections.Generic;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.UpgradeData;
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
            Assert.Equal( 6, upgrades.Count );
            Assert.Equal( 2, upgrades.FindCountByUpgradeType( UpgradeType.ENGINE ) );
            Assert.Equal( 1, upgrades.FindCountByUpgradeType( UpgradeType.MOMENTUM ) );

            var by_price = upgrades.Cast<UpgradeInfo>().ToList();
            by_price.Sort( UpgradeInfo.SortByPrice );
            Assert.Equal( new[] { "MOMENTUM", "PIT I", "ENGINE I", "SUSP I", "AERO I", "ENGINE II" }, by_price.Select( u => u.shortName ) );

            // "<NULL>" in the data is the sentinel: an id read apart from it still equals it.
            var engine_2 = (UpgradeInfo)upgrades.GetById( new UpgradeId { value = "engine_2" } );
            Assert.True( engine_2.hasPrerequisite );
            Assert.Equal( "Street Engine Tune", upgrades.GetById( engine_2.prerequisite ).upgradeName );
            Assert.False( upgrades.GetById( engine_2.prerequisite ).hasPrerequisite );
            Assert.Equal( 0.05f, ( (CarUpgradeDeltas)engine_2.upgradeDeltas ).power_factor );
            IUpgradeInfo momentum = upgrades.GetById( UpgradeId.MOMENTUM_UPGRADE_ID );
            Assert.Equal( UpgradeType.MOMENTUM, momentum.type );
            Assert.True( momentum.hasPrerequisite );
        }
    }
}
