// Offers and effects: the flash sale (billing unpaid until a purchase is reported), the daily
// bonus, the daily lucky draw, and the pop-ups and screen effects the screens use.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OffersTests : GameTest
    {
        /// <summary>
        /// Makes a named child object of the parent and returns its T component. Deactivating the
        /// object before the component is added keeps Unity from running its Awake and OnEnable
        /// until something shows it. For T = Transform, GetComponent finds the object's own
        /// transform, so the call just yields a plain child object.
        /// </summary>
        private static T Child<T>(string name, Transform parent, bool active = true) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(active);
            go.transform.parent = parent;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>
        /// An active child carrying a UIButton, ready for UICamera.Click.
        /// </summary>
        private static UIButton Button(string name, Transform parent) { return Child<UIButton>(name, parent); }

        /// <summary>The effects holder of the UI root, with its reward pop-up and tip.</summary>
        internal static UIEffect NewEffects()
        {
            // Both the reward pop-up and the tip are built inactive, so the tests can check that
            // playing them is what shows them.
            UIEffect effect = new GameObject("UIEffect").AddComponent<UIEffect>();
            effect.uiEffectGetShow = Child<UIEffectGetShow>("GetShow", effect.transform, false);
            effect.uiEffectGetShow.sprSign = Child<UISprite>("Sign", effect.uiEffectGetShow.transform);
            effect.uiEffectGetShow.labNumber = Child<UILabel>("Number", effect.uiEffectGetShow.transform);
            effect.uiEffectTip = Child<UIEffectTip>("Tip", effect.transform, false);
            effect.uiEffectTip.lab_Info = Child<UILabel>("Info", effect.uiEffectTip.transform);
            return effect;
        }

        private static void BootWith(int gold, int diamonds)
        {
            // The amounts go into PlayerPrefs before Boot so the game starts holding them. The
            // Platform is added afterwards so Platform.Instance is there to receive purchase
            // reports.
            PlayerPrefs.SetInt("GOLDNUM", gold);
            PlayerPrefs.SetInt("DIAMONDNUM", diamonds);
            Boot();
            new GameObject("Platform").AddComponent<Platform>();
        }

        [Fact]
        public void FlashSaleIsUnpaidUntilAPurchaseIsReported()
        {
            BootWith(0, 0);
            // A bare UI root with an inactive flash-sale screen under it, holding one child object
            // per offer.
            UIControl control = new GameObject("UIRoot").AddComponent<UIControl>();
            UIFlashSale sale = Child<UIFlashSale>("FlashSale", control.transform, false);
            sale.firstFlashSale = Child<Transform>("First", sale.transform).gameObject;
            sale.secondFlashSale = Child<Transform>("Second", sale.transform).gameObject;
            sale.thirdFlashSale = Child<Transform>("Third", sale.transform).gameObject;
            // Reflection fills the fields btnFirst, btnSecond, btnThird and btnExit with a button
            // apiece.
            foreach (string b in new[] { "First", "Second", "Third", "Exit" })
                typeof(UIFlashSale).GetField("btn" + b).SetValue(sale, Button(b, sale.transform));
            // The root opens the screen through this reference. Power is read before anything is
            // bought so the purchase's credit can be checked as a difference.
            control.uiFlashSale = sale.gameObject;
            int power = PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power);

            control.createFlashSale();
            // The screen shows some steps after it is created, so the test lets frames run before
            // checking it.
            Host.Step(10);
            // The offers start at the second one.
            Assert.True(sale.secondFlashSale.activeSelf);
            Assert.False(sale.firstFlashSale.activeSelf);

            // Clicking the offer's button credits nothing: gold stays 0 and the sale stays on
            // offer 2 until a purchase is reported.
            UICamera.Click(sale.btnSecond.gameObject);
            Assert.Equal(0, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(2, FlashSaleManage.GetCurrentFlashSaleIndex());

            // The report for coinSkus[7] is what pays out. Gold goes from 0 to 135000, read
            // straight from PlayerPrefs to show it was saved, and power rises by 10. The sale
            // moves to offer 3 and the screen swaps the second offer for the third.
            Platform.Instance.OnPurchaseSuccess(Platform.coinSkus[7]);
            Assert.Equal(135000, PlayerPrefs.GetInt("GOLDNUM"));
            Assert.Equal(power + 10, PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power));
            Assert.Equal(3, FlashSaleManage.GetCurrentFlashSaleIndex());
            Assert.True(sale.thirdFlashSale.activeSelf);
            Assert.False(sale.secondFlashSale.activeSelf);

            UICamera.Click(sale.btnExit.gameObject);
            Host.Step(10);
            // Exit closes the screen after the steps run.
            Assert.False(sale.gameObject.activeSelf);
        }

        [Fact]
        public void FlashSaleRunsOutAndEndsAfterTheThirdOffer()
        {
            // A start time of "0" puts the current offer's start at the epoch, far in the past.
            PlayerPrefs.SetString("CURRENTFLASHSALESTARTTIME", "0");
            BootWith(0, 0);
            // The second offer's two days are long over: it gives way to the third, which has three days.
            Assert.Equal(0, FlashSaleManage.GetRemindTime());
            // The first call to GetRemindTime reports 0 for the expired second offer, and
            // afterwards the sale is on offer 3. The range allows up to ten seconds below 3 ×
            // 86400 = 259200 for time passing between calls.
            Assert.Equal(3, FlashSaleManage.GetCurrentFlashSaleIndex());
            Assert.InRange(FlashSaleManage.GetRemindTime(), 259190, 259200);

            // A first-offer purchase reported now still credits its diamonds.
            Platform.Instance.OnPurchaseSuccess(Platform.coinSkus[6]);
            // With 0 diamonds at boot, the first-offer sku brings the count to exactly 255, and
            // the sale then counts as finished.
            Assert.Equal(255, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.True(FlashSaleManage.ISFinishFlashSale());
            // An sku that matches no offer changes nothing: diamonds stay 255.
            Platform.Instance.OnPurchaseSuccess("unknown_sku");
            Assert.Equal(255, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
        }

        [Fact]
        public void FlashSaleShownMovesOnFromAnOfferPastItsTime()
        {
            // The second offer lasts two days and began fifty hours ago.
            PlayerPrefs.SetString("CURRENTFLASHSALESTARTTIME", (TimeManage.GetServerTime() - 50 * 3600).ToString());
            BootWith(0, 0);
            UIMain main = MenuTests.LoadMainScene().uiMain.GetComponent<UIMain>();
            UIMainFlashSale sale = main.m_uiFlashSale;
            sale.secondFlashSale = Child<Transform>("Second", sale.transform).gameObject;
            sale.thirdFlashSale = Child<Transform>("Third", sale.transform).gameObject;

            UICamera.Click(main.btnSale.gameObject);
            Host.Step(20);
            // Opening the screen moved it past the expired second offer to the third.
            Assert.True(sale.thirdFlashSale.activeSelf);
            Assert.False(sale.secondFlashSale.activeSelf);

            // The third offer is still running when the screen shows again.
            UICamera.Click(main.btnSale.gameObject);
            // Two more clicks with steps between end with the screen showing. The third offer is
            // still shown and the index stays 3, so reopening does not advance a running offer.
            Host.Step(20);
            UICamera.Click(main.btnSale.gameObject);
            Host.Step(20);
            Assert.True(sale.gameObject.activeSelf);
            Assert.True(sale.thirdFlashSale.activeSelf);
            Assert.Equal(3, FlashSaleManage.GetCurrentFlashSaleIndex());
        }

        [Fact]
        public void DailyBonusIsClaimedOnceADay()
        {
            // Claimed days ago, so a Platform outliving the test leaves no claim for today.
            AndroidActivity.Clock = () => 1_800_000_000L - 2 * 86400;
            // The player starts with 100 gold and no diamonds.
            BootWith(100, 0);
            UIMain main = MenuTests.LoadMainScene().uiMain.GetComponent<UIMain>();
            // The effects holder must exist, or the claim has no reward pop-up to fill.
            UIEffect effect = NewEffects();
            UIMainDailyBonus daily = main.m_uiMainDailyBonus;
            // With no claim for the clock's day, the bonus panel is open on the main screen.
            Assert.True(daily.gameObject.activeSelf);

            // The first claim gives 150 gold: 100 + 150 = 250, saved in PlayerPrefs. The pop-up is
            // shown with the label "+ X 150".
            UICamera.Click(daily.btnGet.gameObject);
            Assert.Equal(250, PlayerPrefs.GetInt("GOLDNUM"));
            Assert.Equal("+ X 150", effect.uiEffectGetShow.labNumber.text);
            Assert.True(effect.uiEffectGetShow.gameObject.activeSelf);
            Host.Step(20);
            // The panel closes on its own once the steps run.
            Assert.False(daily.gameObject.activeSelf);

            // A second claim the same day is refused.
            UICamera.Click(main.btnDaily.gameObject);
            // The daily button reopens the panel on the same clock day.
            Host.Step(20);
            UICamera.Click(daily.btnGet.gameObject);
            // The refused claim leaves gold at 250 and the panel open.
            Assert.Equal(250, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.True(daily.gameObject.activeSelf);

            // The next day's bonus is 150 diamonds.
            AndroidActivity.Clock = () => 1_800_000_000L - 86400;
            // One day later by the clock, the claim is allowed again. It pays 150 diamonds instead
            // of gold, and gold stays 250. The saved BonusCount reads 1 afterwards.
            UICamera.Click(daily.btnGet.gameObject);
            Assert.Equal(150, PlayerPrefs.GetInt("DIAMONDNUM"));
            Assert.Equal(250, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(1, PlayerPrefs.GetInt("BonusCount"));
        }

        /// <summary>The lucky-draw screen under the play scene's UI root, its ten gifts on the wheel.</summary>
        private static UIDailyGift NewDailyGift(UIControl control)
        {
            // Built inactive, like the other screens; the root's uiDailyGift reference set at the
            // end is what opens it.
            UIDailyGift gift = Child<UIDailyGift>("DailyGift", control.transform, false);
            gift.otherUI = new GameObject("Other");
            gift.btnExit = Button("Exit", gift.transform);
            gift.btnGoodLuck = Button("GoodLuck", gift.transform);
            // The GoodLuck button gets a TweenScale of its own, stored as btnTweenScale.
            gift.btnTweenScale = gift.btnGoodLuck.gameObject.AddComponent<TweenScale>();
            gift.specialEffectLuckDrawTurn = Child<SpecialEffectLuckDrawTurn>("Wheel", gift.transform);
            // One wheel option per gift, DailyGiftManage.DailyGiftCount in all. Each has a
            // twinkle, a DailyGiftOption and the children "check", "sign" and "Amount".
            for (int i = 0; i < DailyGiftManage.DailyGiftCount; i++)
            {
                UISprite option = Child<UISprite>("Option" + i, gift.specialEffectLuckDrawTurn.transform);
                option.gameObject.AddComponent<SpecialEffectTwinkle>();
                option.gameObject.AddComponent<DailyGiftOption>();
                Child<Transform>("check", option.transform);
                Child<UISprite>("sign", option.transform);
                Child<UILabel>("Amount", option.transform);
            }
            gift.m_uiDailyReward = Child<UIDailyReward>("Reward", gift.transform, false);
            // The reward panel holds a reference back to the draw screen that owns it.
            gift.m_uiDailyReward.m_uiDailyGift = gift;
            gift.m_uiDailyReward.btnConfirm = Button("Confirm", gift.m_uiDailyReward.transform);
            gift.m_uiDailyReward.sprRewardInfo = Child<UISprite>("Icon", gift.m_uiDailyReward.transform);
            gift.m_uiDailyReward.labRewardInfo = Child<UILabel>("Amount", gift.m_uiDailyReward.transform);
            gift.m_uiDailyReward.other = new GameObject("RewardOther");
            control.uiDailyGift = gift.gameObject;
            return gift;
        }

        private static int Holding(WelveVo.DailyGiftStruct gift)
        {
            // Reads how much the player now holds of what the gift gives. Money and car points are
            // read by their own type; any other gift type is read as technology points.
            switch (gift.giftType)
            {
                case GiftType.Money: return PlayerPossessData.GetMoneyNum(gift.moneyType);
                case GiftType.CarPoint: return PlayerPossessData.GetCarTypePoints(gift.carPointType);
                default: return PlayerPossessData.GetTechnologyPoints(gift.technologyPointType);
            }
        }

        [Fact]
        public void DailyLuckyDrawCreditsAndShowsOneGift()
        {
            Boot();
            // Starting a drive puts the play scene's UIControl and UIPlay in place for the entry
            // button.
            DriveRig.NewCar();
            DriveRig.StartDrive();
            UIControl control = UnityEngine.Object.FindObjectOfType<UIControl>();
            UIDailyGift gift = NewDailyGift(control);
            UIPlayDailyGift entry = Child<UIPlayDailyGift>("DailyGiftEntry", control.transform, false);
            entry.btnDailyGift = Button("Button", entry.transform);
            entry.labCountDownTime = Child<UILabel>("CountDown", entry.transform);
            entry.specialEffectFrameAnimation = Child<SpecialEffectFrameAnimation>("Arrow", entry.transform);
            entry.specialEffectFrameAnimation.tran_Edge = Child<Transform>("Edge", entry.transform);
            entry.specialEffectFrameAnimation.tran_Arrow = Child<Transform>("Arrow", entry.transform);
            entry.specialEffectFrameAnimation.tran_Floor = Child<Transform>("Floor", entry.transform);
            entry.m_uiPlay = UIPlay.Instance;
            // The draw is disabled before the entry shows, so the entry starts from the locked
            // state and counts down.
            DailyGiftManage.DisableDailyGiftState();
            entry.gameObject.SetActive(true);

            // The draw waits a minute, counted down on the button.
            Host.Step(10, 0.5f);
            // With ten half-second steps, five of the minute's sixty seconds are gone, leaving
            // "00:55". The draw is still not enabled.
            Assert.Equal("00:55", entry.labCountDownTime.text);
            Assert.False(DailyGiftManage.GetDailyGiftEnableState());
            Host.Step(60, 1f);
            // Sixty one-second steps run past the minute's end, and the label changes from a
            // countdown to "Roll".
            Assert.Equal("Roll", entry.labCountDownTime.text);

            UICamera.Click(entry.btnDailyGift.gameObject);
            Host.Step(10);
            Assert.True(gift.gameObject.activeSelf);
            Assert.True(gift.btnGoodLuck.isEnabled);
            // Snapshot of every gift's current holding, so the one drawn can be checked as an
            // exact increase.
            int[] before = new int[DailyGiftManage.DailyGiftCount];
            for (int i = 0; i < before.Length; i++) before[i] = Holding(DailyGiftManage.MyToDay_DailyGifts(i));

            UICamera.Click(gift.btnGoodLuck.gameObject);
            // The draw disables its button at once.
            Assert.False(gift.btnGoodLuck.isEnabled);
            int drawn = -1;
            // The drawn gift is found as the index whose got-state is now set.
            for (int i = 0; i < before.Length; i++) if (DailyGiftManage.MyToDay_DailyGiftGetState(i)) drawn = i;
            WelveVo.DailyGiftStruct won = DailyGiftManage.MyToDay_DailyGifts(drawn);
            // The credited amount comes from the field that matches the gift type, as in Holding.
            int amount = won.giftType == GiftType.Money ? won.moneyNum : won.giftType == GiftType.CarPoint ? won.carPointNum : won.technologyPointNum;
            // The holding rose by exactly the gift's amount, credited at the click and not when
            // the wheel stops.
            Assert.Equal(before[drawn] + amount, Holding(won));

            // A second click on the spent draw gives nothing more; the wheel stops on the gift and shows it.
            UICamera.Click(gift.btnGoodLuck.gameObject);
            // The holding is unchanged after the second click.
            Assert.Equal(before[drawn] + amount, Holding(won));
            UICamera.Click(gift.btnExit.gameObject);
            // Exit does nothing while the wheel is still turning.
            Assert.True(gift.gameObject.activeSelf);
            Host.Step(300);
            // Once the wheel has had 300 steps, the reward panel shows the amount as "X " followed
            // by the number.
            Assert.True(gift.m_uiDailyReward.gameObject.activeSelf);
            Assert.Equal("X " + amount, gift.m_uiDailyReward.labRewardInfo.text);

            UICamera.Click(gift.m_uiDailyReward.btnConfirm.gameObject);
            UICamera.Click(gift.btnExit.gameObject);
            Host.Step(10);
            // After Confirm, Exit closes the draw screen.
            Assert.False(gift.gameObject.activeSelf);
        }

        [Fact]
        public void PopUpsAndScreenEffectsRunAndEnd()
        {
            Boot();
            UIEffect effect = NewEffects();
            // The treasure-box tip shows the text in UIEffectTip.tipTreasureBox.
            effect.uiEffectTip.Play(UIEffectTip.TipType.TreasureBox);
            Assert.True(effect.uiEffectTip.gameObject.activeSelf);
            Assert.Equal(UIEffectTip.tipTreasureBox, effect.uiEffectTip.lab_Info.text);
            Host.Step(60);
            // Playing again 60 steps in restarts the tip's time. It is still shown 60 steps later,
            // 120 after the first play, and hidden 40 steps after that.
            effect.uiEffectTip.Play(UIEffectTip.TipType.Version);
            Host.Step(60);
            Assert.True(effect.uiEffectTip.gameObject.activeSelf);
            Host.Step(40);
            Assert.False(effect.uiEffectTip.gameObject.activeSelf);

            effect.uiEffectGetShow.SetInfoOfMoney(MoneyType.Diamond, 30);
            effect.createEffectGetShow();
            // Money info picks the sprite by money type, "Money_diamond" for diamonds.
            Assert.Equal("Money_diamond", effect.uiEffectGetShow.sprSign.spriteName);
            effect.uiEffectGetShow.SetInfoOfDailyBonus(new DailyBonusStruct { giftType = GiftType.TechnologyPoint, technologyPointNum = 3 });
            // Bonus info for 3 technology points writes "+ X 3".
            Assert.Equal("+ X 3", effect.uiEffectGetShow.labNumber.text);
            Host.Step(20);
            // The pop-up hides itself within 20 steps.
            Assert.False(effect.uiEffectGetShow.gameObject.activeSelf);

            // A pressed button grows and shrinks back on release; a reward pops in.
            ButtonEffectScale press = Child<ButtonEffectScale>("Button", effect.transform);
            press.fromScale = Vector3.one;
            press.toScale = Vector3.one * 1.2f;
            // One step before pressing lets the component start at its resting scale.
            Host.Step(1);
            UICamera.Press(press.gameObject, true);
            Host.Step(10);
            // Holding the press scales the button to toScale, 1.2, to three decimals.
            Assert.Equal(1.2f, press.transform.localScale.x, 3);
            UICamera.Press(press.gameObject, false);
            Host.Step(10);
            // Release brings it back to fromScale, 1.
            Assert.Equal(1f, press.transform.localScale.x, 3);

            SpecialEffectPop pop = Child<SpecialEffectPop>("Reward", effect.transform);
            pop.toScale = Vector3.one;
            pop.toPosition = new Vector3(0, 100, 0);
            Host.Step(1);
            GameObject popped = null;
            // The callback receives the popped object itself, and the pop ends at toPosition's y
            // of 100.
            pop.startPop(go => popped = go);
            Host.Step(40);
            Assert.Same(pop.gameObject, popped);
            Assert.Equal(100f, pop.transform.localPosition.y, 3);
        }

        [Fact]
        public void ATurnFadeAndLoopingScalePlayAndStopAsAsked()
        {
            // A pressed button turns from its resting angle over the effect's time.
            var button = new GameObject("Button");
            // The button gets a UISprite along with the angle effect, which turns it to z = 30°.
            button.AddComponent<UISprite>();
            button.AddComponent<ButtonEffectAngle>().toEulerAngles = new Vector3(0, 0, 30);
            Host.Step(1);
            UICamera.Press(button, true);
            Host.Step(3);
            // After three steps the turn is partway, between 1° and 10°.
            Assert.InRange(button.transform.localEulerAngles.z, 1f, 10f);
            Host.Step(20);
            // After twenty more steps it rests at the full 30°.
            Assert.Equal(30f, button.transform.localEulerAngles.z, 3);

            // A hidden widget shows itself and fades in.
            var hidden = new GameObject("Hidden");
            hidden.SetActive(false);
            UISprite sprite = hidden.AddComponent<UISprite>();
            // Starting the fade on an inactive object activates it, and alpha reaches 1.
            hidden.AddComponent<SpecialEffectAlpha>().StartAlphaChange();
            Host.Step(10);
            Assert.True(hidden.activeSelf);
            Assert.Equal(1f, sprite.alpha, 3);

            // A looping scale started on awake stops at its final scale.
            SpecialEffectScale scale = new GameObject("Scale").AddComponent<SpecialEffectScale>();
            // Loop mode, starting on its own, with toScale at one.
            scale.effectType = SpecialEffectScale.EffectType.Loop;
            scale.toScale = Vector3.one;
            Host.Step(5);
            scale.StopEffect();
            Host.Step(5);
            // After StopEffect the scale settles exactly at toScale.
            Assert.Equal(Vector3.one, scale.transform.localScale);
        }
    }
}
