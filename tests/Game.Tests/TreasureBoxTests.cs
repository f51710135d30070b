// Treasure boxes: finding one in the city, free chests counting down, paid chests, and opening
// with the gifts credited to the balances.
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TreasureBoxTests : GameTest
    {
        /// <summary>
        /// A new object carrying T under parent, as a scene holds it.
        /// </summary>
        private static T Make<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The chest opening screen under the shared UIControl, inactive until opened.
        /// </summary>
        private static UITreasureBoxOpen OpenScreen(UIControl control)
        {
            var screen = new GameObject("UITreasureBoxOpen");
            screen.SetActive(false);
            screen.transform.SetParent(control.transform);
            var open = screen.AddComponent<UITreasureBoxOpen>();
            open.btnContinue = Make<UIButton>("Continue", screen.transform);
            open.btnScreen = Make<UIButton>("Screen", screen.transform);
            open.treasureEffectFloat = Make<SpecialEffectFloat>("Float", screen.transform);
            open.myScrollView = Make<UIScrollView>("ScrollView", screen.transform);
            open.myScrollView.gameObject.AddComponent<UIPanel>();
            open.m_uiGrid = Make<UIGrid>("Grid", open.myScrollView.transform);
            open.myScrollBar = Make<UIScrollBar>("ScrollBar", screen.transform);
            open.textureTreasure = Make<UISprite>("Treasure", screen.transform);
            open.textureTreasureFloor = Make<UITexture>("Floor", screen.transform);
            var gift = Make<TreasureBoxGiftSingle>("Gift");
            gift.sprSign = Make<UISprite>("Sign", gift.transform);
            gift.labNumber = Make<UILabel>("Number", gift.transform);
            gift.gameObject.AddComponent<UIDragScrollView>();
            gift.gameObject.AddComponent<SpecialEffectPop>();
            open.PrefabsTreasureBoxGift = gift;
            control.uiTreasureBoxOpen = screen;
            return open;
        }

        [Fact]
        public void OpeningAReadyChestCreditsItsGiftsAndShowsThem()
        {
            Boot();
            var control = Make<UIControl>("UIControl");
            UITreasureBoxOpen open = OpenScreen(control);
            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);
            int diamond = PlayerPossessData.GetMoneyNum(MoneyType.Diamond);
            int power = PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power);

            TreasureBoxManage.SetCurrentTreasureBox(TreasureBoxGrade.Red);
            TreasureBoxManage.ReduceTreasureBoxTime((int)TreasureBoxManage.RedTreasureBoxTime);
            Assert.True(TreasureBoxManage.GetTreasureBoxRemainTime() <= 0);
            TreasureBoxManage.OpenCurrentTreasureBox();
            control.createTreasureBoxOpen();
            Host.Step(150, 0.05f);

            var gifts = TreasureBoxOpenManage.GetListTreasureBoxGifts();
            Assert.Equal(RedGiftData.GiftCounts, gifts.Count);
            int goldWon = 0, diamondWon = 0, powerWon = 0;
            foreach (TreasureBoxGiftStruct g in gifts)
            {
                if (g.giftType == GiftType.Money && g.moneyType == MoneyType.Gold) goldWon += g.moneyNum;
                if (g.giftType == GiftType.Money && g.moneyType == MoneyType.Diamond) diamondWon += g.moneyNum;
                if (g.giftType == GiftType.TechnologyPoint && g.technologyPointType == TechnologyPointType.Power) powerWon++;
            }
            Assert.True(goldWon + diamondWon > 0);
            Assert.Equal(gold + goldWon, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(diamond + diamondWon, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.Equal(power + powerWon, PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power));
            Assert.Equal(TreasureBoxGrade.NULL, TreasureBoxManage.currentTreasureBox.grade);
            Assert.Equal(RedGiftData.GiftCounts, open.m_uiGrid.transform.childCount);
            Assert.True(open.btnContinue.gameObject.activeSelf);
        }

        [Fact]
        public void RewardedVideoCutsFourHoursOnceUntilTheCooldownEnds()
        {
            Boot();
            Platform platform = Platform.Instance;
            TreasureBoxManage.SetCurrentTreasureBox(TreasureBoxGrade.Red);
            long remain = TreasureBoxManage.GetTreasureBoxRemainTime();
            var skip = new GameObject("SkipTime");
            skip.AddComponent<UISprite>();
            skip.AddComponent<UIButton>();
            Make<UILabel>("Hint", skip.transform);
            var ads = skip.AddComponent<UITreasureBoxFreeMovieAds>();
            Host.Step(2, 0.05f);
            Assert.Equal("SKIP 4H", ads.lab_AdMovieHint.text);

            UICamera.Click(skip);
            Host.Step(2, 0.05f);
            Assert.InRange(TreasureBoxManage.GetTreasureBoxRemainTime(), remain - 4 * 3600 - 2, remain - 4 * 3600);
            Assert.False(MovieAdsManage.IsReadyPlayNextMovie());
            Assert.False(ads.btnSkipTime.isEnabled);
            Assert.Matches(@"0\d : \d\d", ads.lab_AdMovieHint.text);

            // a second video inside the cooldown is refused
            ads.SendMessage("OnClick");
            Assert.InRange(TreasureBoxManage.GetTreasureBoxRemainTime(), remain - 4 * 3600 - 2, remain - 4 * 3600);
        }

        [Fact]
        public void ProbabilityTestPrintsTheSpread()
        {
            Boot();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new GameObject("ProbabilityTest").AddComponent<ProbabilityTest>();
                Host.Step(1, 0.02f);
            }
            finally
            {
                Console.SetOut(console);
            }
            Console.WriteLine(output);
            Assert.Contains("Cars7 = ", output.ToString());
            Assert.Contains(" Power = ", output.ToString());
        }
    }
}
