// Achievements: detectors under their control record first-time events and statistics, and a
// met target becomes claimable once.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots the game data first, then drives the achievement code through its public
    /// statics and through Host's steps and scene loads. The tests read the state arrays by a
    /// 0-based index but claim or show achievements by an ID one higher, as the pairs [44] with
    /// reward 45 and [9] with row 10 show.
    /// </summary>
    public class AchievementTests : GameTest
    {
        /// <summary>
        /// Builds the persistent detector object as the launch scene holds it.
        /// </summary>
        private static AchievementCheckControl Detectors(params System.Type[] types)
        {
            // Each detector type gets its own child object named after the type, and the
            // AchievementCheckControl component is added to the parent only after every child is
            // in place; the control is returned so a test can keep hold of it.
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
            // The banner starts inactive under a UIEffect, so the later assertion that it is
            // active shows the unlock raised it; its label receives the achievement's text.
            var effect = new GameObject("UIEffect").AddComponent<UIEffect>();
            var banner = new GameObject("UIEffectAchievement");
            banner.SetActive(false);
            banner.transform.SetParent(effect.transform);
            effect.uiEffectAchievement = banner.AddComponent<UIEffectAchievement>();
            effect.uiEffectAchievement.lab_AchievementInfo = new GameObject("Info").AddComponent<UILabel>();
            // One step lets the new components start before any event is raised.
            Host.Step(1, 0.02f);

            PlayerPossessData.AddMoneyNum(MoneyType.Gold, 1000000);
            Assert.Equal(0, PlayerCarManage.PurchaseCarOfMoney(2));
            // It is the step after the purchase that shows the banner with the first-unlock text.
            Host.Step(1, 0.02f);
            Assert.True(banner.activeSelf);
            Assert.Equal("Unlock a new car once", effect.uiEffectAchievement.lab_AchievementInfo.text);
            // A treasure box is added and the seaport loaded with the scene type set directly,
            // since no SceneTypeSetting is built in this test.
            TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Green, Vector3.zero, 1);
            GlobalData.SceneType = SceneType.Seaport;
            Host.LoadScene("Seaport");
            Host.Step(1, 0.02f);

            Assert.Equal(1, AchievementManage.AchievementCompleteState[0]);   // unlock a car
            Assert.Equal(1, AchievementManage.AchievementCompleteState[4]);   // enter the seaport
            Assert.Equal(0, AchievementManage.AchievementCompleteState[5]);   // not the mountain
            // The car-count detector reports two owned cars after the single purchase.
            Assert.Equal(2, AchievementStatisicsRecord.GetPossessCarNumber());
            Assert.Equal(2, AchievementManage.GetAchievementStatus(47));
            Assert.Equal(1, AchievementManage.GetAchievementStatus(32));
            // The first-unlock detector is gone once its event is recorded, and
            // CheckNewAchievementCompleteState reports completed achievements waiting.
            Assert.Null(Object.FindObjectOfType<Ach_FristUnlockCar>());      // recycled once done
            Assert.True(AchievementManage.CheckNewAchievementCompleteState());
        }

        /// <summary>A scene's SceneTypeSetting, as the scene holds it when it loads.</summary>
        private static void SceneOfType(string scene, SceneType type)
        {
            // Registers a builder that Host runs when the named scene loads; the object is kept
            // inactive while currentSceneType is set, so the setting's start-up code sees the
            // given type and not the default.
            Host.SceneBuilders[scene] = () =>
            {
                var go = new GameObject("SceneType");
                go.SetActive(false);
                go.AddComponent<SceneTypeSetting>().currentSceneType = type;
                go.SetActive(true);
            };
        }

        [Fact]
        public void DrivingTimeInTheCityIsSavedBackInTheGarageThroughTheLoadingScene()
        {
            Boot();
            // The loading scene's builder gives UILoading its bar, percent and dots widgets, since
            // UILoading.LoadScene passes through the loading scene on its way to the target.
            Host.SceneBuilders[SceneLoadingManage.Loading] = () =>
            {
                UILoading loading = new GameObject("UILoading").AddComponent<UILoading>();
                loading.loadingSprite = new GameObject("Bar").AddComponent<UISprite>();
                loading.loadingInfo = new GameObject("Percent").AddComponent<UILabel>();
                loading.loadingText = new GameObject("Dots").AddComponent<UILabel>();
            };
            SceneOfType(SceneLoadingManage.City, SceneType.City);
            SceneOfType(SceneLoadingManage.Main, SceneType.Main);
            // Only the DrivingTime detector is present, so the saved time and the completed states
            // below come from it alone.
            Detectors(typeof(DrivingTime));
            Host.Step();

            // Two hundred steps are enough for the loading scene to hand over to the city.
            UILoading.LoadScene(SceneLoadingManage.City);
            Host.Step(200);
            Host.Step(1, 62 * 60f);                                     // 62 minutes in the city
            UILoading.LoadScene(SceneLoadingManage.Main);
            Host.Step(200);

            Assert.Equal(SceneLoadingManage.Main, Application.loadedLevelName);
            // 3720 seconds are saved under DRIVINGTIME on the way back; the 10-second margin
            // leaves room for time from the other steps, and 62 minutes pass one hour, so [48]
            // completes and [49] does not.
            Assert.InRange(PlayerPrefs.GetInt("DRIVINGTIME"), 62 * 60, 62 * 60 + 10);
            Assert.Equal(1, AchievementManage.AchievementCompleteState[48]);  // Hours driven 1
            Assert.Equal(0, AchievementManage.AchievementCompleteState[49]);
        }

        [Fact]
        public void StatisticsCompleteAtTheirTargetAndPayOnce()
        {
            Boot();
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);

            Assert.False(AchievementManage.GetAchievementReward(45));           // not reached yet
            // One trailer trial completes [44] while [45] stays open at 1 of 5, and the claim then
            // succeeds for ID 45, paying 1000 gold only the first time.
            AchievementStatisicsRecord.AddInTrialUseTrailerNum(1);
            Assert.Equal(1, AchievementManage.AchievementCompleteState[44]);
            Assert.Equal(0, AchievementManage.AchievementCompleteState[45]);    // 1 of 5
            Assert.True(AchievementManage.GetAchievementReward(45));
            Assert.False(AchievementManage.GetAchievementReward(45));           // claimed already
            Assert.Equal(gold + 1000, PlayerPossessData.GetMoneyNum(MoneyType.Gold));

            // SetMaxSpeed keeps the highest value seen: after 130 then 110 it reports 130, which
            // completes [13] but not [14].
            AchievementStatisicsRecord.SetMaxSpeed(130f);
            AchievementStatisicsRecord.SetMaxSpeed(110f);                       // the highest stays
            Assert.Equal(130, AchievementStatisicsRecord.GetMaxSpeed());
            Assert.Equal(1, AchievementManage.AchievementCompleteState[13]);
            Assert.Equal(0, AchievementManage.AchievementCompleteState[14]);

            // Prefs are reloaded and the game booted again, so the claimed state of [44] and the
            // top speed of 130 must come back from what was saved.
            PlayerPrefs.Reload();
            Boot();
            Assert.Equal(1, AchievementManage.AchievementGetState[44]);
            Assert.Equal(130, AchievementStatisicsRecord.GetMaxSpeed());
        }

        /// <summary>
        /// The achievement list under the shared UIControl, inactive until opened, with the row
        /// prefab the scene gives it.
        /// </summary>
        private static UIAchievement ListScreen(UIControl control)
        {
            // The screen object is inactive while its references are wired, so none of its
            // components start before btnBack, the scroll view, the grid and ScrollViewAppear are
            // assigned.
            var screen = new GameObject("UIAchievement");
            screen.SetActive(false);
            screen.transform.SetParent(control.transform);
            var list = screen.AddComponent<UIAchievement>();
            list.btnBack = TreasureBoxTests.Make<UIButton>("Back", screen.transform);
            list.other = new GameObject("Other");
            list.m_uiScrollView = TreasureBoxTests.Make<UIScrollView>("ScrollView", screen.transform);
            // The scroll view also gets a UIPanel, and the grid is a vertical AchievementUIGrid,
            // which the list test relies on when it orders rows by height.
            list.m_uiScrollView.gameObject.AddComponent<UIPanel>();
            list.m_uiCrid = TreasureBoxTests.Make<AchievementUIGrid>("Grid", list.m_uiScrollView.transform);
            list.m_uiCrid.arrangement = UIGrid.Arrangement.Vertical;
            list.m_scrollViewAppear = screen.AddComponent<ScrollViewAppear>();
            list.m_scrollViewAppear.m_uiCrid = list.m_uiCrid;
            list.m_scrollViewAppear.m_uiScrollView = list.m_uiScrollView;

            // The row prefab is built the same way, inactive while its reward button, sprites,
            // labels and drag components are assigned, then activated; the list gets it as its row
            // and the control gets the screen as its uiAchievement.
            var row = new GameObject("AchievementSingle");
            row.SetActive(false);
            var single = row.AddComponent<AchievementSingle>();
            single.btnReward = TreasureBoxTests.Make<UIButton>("Reward", row.transform);
            single.btnReward.gameObject.AddComponent<UIButtonAchievement>();
            single.spr_infoFloor = TreasureBoxTests.Make<UISprite>("InfoFloor", row.transform);
            single.spr_statusFloor = TreasureBoxTests.Make<UISprite>("StatusFloor", row.transform);
            single.lab_achevementInfo = TreasureBoxTests.Make<UILabel>("Info", row.transform);
            single.lab_status = TreasureBoxTests.Make<UILabel>("Status", row.transform);
            single.lab_RrewardInfo = TreasureBoxTests.Make<UILabel>("RewardInfo", row.transform);
            single.spr_rewardSign = TreasureBoxTests.Make<UISprite>("RewardSign", row.transform);
            single.m_uiDragScrollView = row.AddComponent<UIDragScrollView>();
            single.m_buttonUIDragScrollView = single.btnReward.gameObject.AddComponent<UIDragScrollView>();
            row.SetActive(true);
            list.achievementSingle = row;
            control.uiAchievement = screen;
            return list;
        }

        [Fact]
        public void ListShowsFiftyAchievementsAndPaysAClaimOnce()
        {
            Boot();
            // A first drift and two power upgrades are recorded before the list is built, so one
            // achievement is claimable and another partly done.
            var control = TreasureBoxTests.Make<UIControl>("UIControl");
            UIAchievement list = ListScreen(control);
            AchievementDetectRecord.RecordAchievement(AchievementDetectType.FirstDrift);
            AchievementStatisicsRecord.AddPowerUpgradeNum(2);
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);

            // Rows are built and control.createAchievement is called before three 0.05-second
            // steps, after which the grid is read.
            list.CreateAchevementSingles();
            control.createAchievement();
            Host.Step(3, 0.05f);

            BetterList<Transform> grid = list.m_uiCrid.GetChildList();
            // All 50 achievements get a row; sorting by localPosition.y from high to low puts the
            // topmost row first, since the grid is vertical.
            Assert.Equal(50, grid.size);
            var rows = new System.Collections.Generic.List<Transform>(grid);
            rows.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));   // top of the list first
            AchievementSingle first = rows[0].GetComponent<AchievementSingle>();
            // ID 3, completed by the drift and not yet claimed, leads with status 1/1 and the
            // button sprite Achiev_Button; ID 23 follows at 2/5 from the two upgrades.
            Assert.Equal(3, first.dataAchievement.achievementID);       // the claimable one leads
            Assert.Equal(AchievementState.Unreceived, first.achevementState);
            Assert.Equal("Achiev_Button", first.btnReward.normalSprite);
            Assert.Equal("1/1", first.lab_status.text);
            Assert.Equal(23, rows[1].GetComponent<AchievementSingle>().dataAchievement.achievementID); // 2 of 5 next
            Assert.Equal("2/5", rows[1].GetComponent<AchievementSingle>().lab_status.text);

            // Clicking the reward button pays 1500 gold and marks the row Received; a second click
            // adds nothing, and GetAchievementReward(3) then returns false.
            UICamera.Click(first.btnReward.gameObject);
            Assert.Equal(gold + 1500, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(AchievementState.Received, first.achevementState);
            UICamera.Click(first.btnReward.gameObject);                  // a second claim pays nothing
            Assert.Equal(gold + 1500, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.False(AchievementManage.GetAchievementReward(3));
        }

        /// <summary>Opens the achievement list and returns the row of an achievement.</summary>
        private static AchievementSingle ShownRow(int achievementID)
        {
            // Builds and fills a fresh list screen each call; Array.Find returns null when no row
            // carries the ID.
            var control = TreasureBoxTests.Make<UIControl>("UIControl");
            UIAchievement list = ListScreen(control);
            list.CreateAchevementSingles();
            control.createAchievement();
            Host.Step(3, 0.05f);
            return System.Array.Find(list.m_uiCrid.GetComponentsInChildren<AchievementSingle>(), a => a.dataAchievement.achievementID == achievementID);
        }

        [Fact]
        public void ListShowsDrivingTimeInHours()
        {
            Boot();
            // 3722 seconds is one full hour and 122 seconds, shown as 1 of ID 50's 5 hours, so the
            // part hour is dropped.
            AchievementStatisicsRecord.AddDrivingTime(3722);

            Assert.Equal("1/5", ShownRow(50).lab_status.text);          // Hours driven 2
        }

        [Fact]
        public void FinishedTutorialIsRecordedAtTheNextSceneLoad()
        {
            Boot();
            // Ach_CompleteTutorial checks at a scene load: the first load, still in the tutorial,
            // leaves [9] at 0, while after LoadNextTutorial(-1, -1) on a TutorialUIControl the
            // next load sets it and ID 10's row shows 1/1.
            Detectors(typeof(Ach_CompleteTutorial));
            Host.Step();
            Host.LoadScene(SceneLoadingManage.City);
            Assert.Equal(0, AchievementManage.AchievementCompleteState[9]);   // still in the tutorial

            new GameObject("TutorialUI").AddComponent<TutorialUIControl>().LoadNextTutorial(-1, -1);
            Host.LoadScene(SceneLoadingManage.Main);

            Assert.Equal(1, AchievementManage.AchievementCompleteState[9]);
            Assert.Equal("1/1", ShownRow(10).lab_status.text);
        }
    }
}
