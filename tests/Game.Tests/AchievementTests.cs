// Achievements: detectors under their control record first-time events and statistics, and a
// met target becomes claimable once.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AchievementTests : GameTest
    {
        /// <summary>
        /// Builds the persistent detector object as the launch scene holds it.
        /// </summary>
        private static AchievementCheckControl Detectors(params System.Type[] types)
        {
            var go = new GameObject("AchievementCheckControl");
            foreach (System.Type type in types)
            {
                var child = new GameObject(type.Name);
                child.transform.SetParent(go.transform);
                child.AddComponent(type);
            }
            return go.AddComponent<AchievementCheckControl>();
        }

        [Fact]
        public void DetectorsRecordFirstEventsAndStatistics()
        {
            Boot();
            Detectors(typeof(Ach_FristUnlockCar), typeof(PossessCarNumber), typeof(AcquireTreasureBox), typeof(Ach_FristEnterNewZone));
            var effect = new GameObject("UIEffect").AddComponent<UIEffect>();
            var banner = new GameObject("UIEffectAchievement");
            banner.SetActive(false);
            banner.transform.SetParent(effect.transform);
            effect.uiEffectAchievement = banner.AddComponent<UIEffectAchievement>();
            effect.uiEffectAchievement.lab_AchievementInfo = new GameObject("Info").AddComponent<UILabel>();
            Host.Step(1, 0.02f);

            PlayerPossessData.AddMoneyNum(MoneyType.Gold, 1000000);
            Assert.Equal(0, PlayerCarManage.PurchaseCarOfMoney(2));
            Host.Step(1, 0.02f);
            Assert.True(banner.activeSelf);
            Assert.Equal("Unlock a new car once", effect.uiEffectAchievement.lab_AchievementInfo.text);
            TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Green, Vector3.zero, 1);
            GlobalData.SceneType = SceneType.Seaport;
            Host.LoadScene("Seaport");
            Host.Step(1, 0.02f);

            Assert.Equal(1, AchievementManage.AchievementCompleteState[0]);   // unlock a car
            Assert.Equal(1, AchievementManage.AchievementCompleteState[4]);   // enter the seaport
            Assert.Equal(0, AchievementManage.AchievementCompleteState[5]);   // not the mountain
            Assert.Equal(2, AchievementStatisicsRecord.GetPossessCarNumber());
            Assert.Equal(2, AchievementManage.GetAchievementStatus(47));
            Assert.Equal(1, AchievementManage.GetAchievementStatus(32));
            Assert.Null(Object.FindObjectOfType<Ach_FristUnlockCar>());      // recycled once done
            Assert.True(AchievementManage.CheckNewAchievementCompleteState());
        }

        [Fact]
        public void StatisticsCompleteAtTheirTargetAndPayOnce()
        {
            Boot();
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);

            Assert.False(AchievementManage.GetAchievementReward(45));           // not reached yet
            AchievementStatisicsRecord.AddInTrialUseTrailerNum(1);
            Assert.Equal(1, AchievementManage.AchievementCompleteState[44]);
            Assert.Equal(0, AchievementManage.AchievementCompleteState[45]);    // 1 of 5
            Assert.True(AchievementManage.GetAchievementReward(45));
            Assert.False(AchievementManage.GetAchievementReward(45));           // claimed already
            Assert.Equal(gold + 1000, PlayerPossessData.GetMoneyNum(MoneyType.Gold));

            AchievementStatisicsRecord.SetMaxSpeed(130f);
            AchievementStatisicsRecord.SetMaxSpeed(110f);                       // the highest stays
            Assert.Equal(130, AchievementStatisicsRecord.GetMaxSpeed());
            Assert.Equal(1, AchievementManage.AchievementCompleteState[13]);
            Assert.Equal(0, AchievementManage.AchievementCompleteState[14]);

            PlayerPrefs.Reload();
            Boot();
            Assert.Equal(1, AchievementManage.AchievementGetState[44]);
            Assert.Equal(130, AchievementStatisicsRecord.GetMaxSpeed());
        }
    }
}
