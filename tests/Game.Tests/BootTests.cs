/*
 * Checks that booting loads the data tables with their row counts, the achievement and
 * treasure-box data and the starting scene name, and reads the saved gold and diamond balances
 * back from PlayerPrefs.
 */
using UnityEngine;
using WelveVo;
using Xunit;

namespace Game.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootLoadsTablesAndSavedBalance()
        {
            // The balances are written and reloaded before Boot, so the 1234 gold and 56 diamonds
            // asserted below can only come from saved prefs.
            PlayerPrefs.SetInt("GOLDNUM", 1234);
            PlayerPrefs.SetInt("DIAMONDNUM", 56);
            PlayerPrefs.Reload();

            Boot();

            Assert.Equal(80, Table_Car.QueryRowAll().Count);
            Assert.Equal(MoneyType.Diamond, Table_Car.PurchasePriceMoneyType(4));
            Assert.Equal(23, Table_DailyGift.QueryRowAll().Count);
            Assert.Equal(4, Table_CarColor.QueryRowAll("Porsche").Count);
            Assert.Equal(8, Table_UserCar.QueryRowAll().Count);
            Assert.Equal(1, Table_UserCar.QueryRow(1).purchaseState);
            Assert.Equal(50, AchievementData.GetAchievementData().Count);
            Assert.Equal(12, TreasureBoxPointsData.GetTreasureBoxPoints_City_Number());
            Assert.Equal("City", GarageManage.GetCurrentSceneName());
            Assert.Equal(1234, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(56, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
        }
    }
}
