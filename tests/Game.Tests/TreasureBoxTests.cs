// Treasure boxes: finding one in the city, free chests counting down, paid chests, and opening
// with the gifts credited to the balances.
using System;
using System.Globalization;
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
        internal static T Make<T>(string name, Transform parent = null) where T : Component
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
            // The screen is kept inactive while its fields are filled, because Unity delays Awake
            // and OnEnable of components on an inactive object until it is activated;
            // UITreasureBoxOpen therefore first runs with every reference below already set.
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
            // The gift template sits at the scene root, not under the screen; the opening test
            // later expects one grid child per gift, so the grid is filled from this template
            // rather than from children made here.
            var gift = Make<TreasureBoxGiftSingle>("Gift");
            gift.sprSign = Make<UISprite>("Sign", gift.transform);
            gift.labNumber = Make<UILabel>("Number", gift.transform);
            gift.gameObject.AddComponent<UIDragScrollView>();
            gift.gameObject.AddComponent<SpecialEffectPop>();
            open.PrefabsTreasureBoxGift = gift;
            // createTreasureBoxOpen and the checks on uiTreasureBoxOpen.activeSelf reach the
            // screen through this field, so it has to be set before any test opens a chest.
            control.uiTreasureBoxOpen = screen;
            return open;
        }

        /// <summary>
        /// A box the control places, as the scene's prefab of that grade holds it.
        /// </summary>
        private static TreasureBox BoxPrefab(TreasureBoxGrade grade)
        {
            // Sound_GetItem is added while the object is active, so it is already present when
            // TreasureBox's Awake runs on the next line.
            var go = new GameObject("TreasureBox" + grade);
            go.AddComponent<Sound_GetItem>();
            var box = go.AddComponent<TreasureBox>();
            box.treasureBoxGrade = grade;
            // A trigger collider lets the pickup test deliver OnTriggerEnter to the box; the
            // control copies these prefabs for each city point.
            box.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            return box;
        }

        [Fact]
        public void PickingUpABoxInTheCityFillsAFreeSlot()
        {
            Boot();
            TutorialManage.RecordTutorialOperationState();
            // The scene type is City, the case the control is expected to handle by placing one
            // box per city point, as the counts checked after the first steps show.
            GlobalData.SceneType = SceneType.City;
            // Sound must be on for the pickup to start sound_UIGetItem, which is asserted as
            // playing after the pickup.
            GameData.SetSoundState(true);
            var sounds = Make<PlaySoundControl>("PlaySoundControl");
            sounds.sound_UIGetItem = sounds.gameObject.AddComponent<AudioSource>();
            var effect = Make<UIEffect>("UIEffect");
            effect.uiEffectTip = Make<UIEffectTip>("Tip", effect.transform);
            effect.uiEffectTip.lab_Info = Make<UILabel>("Info", effect.uiEffectTip.transform);
            effect.uiEffectTip.gameObject.SetActive(false);
            Make<Camera>("MainCamera").tag = TagManage.MainCamera;
            // Treasure3D, UIPlayTreasureBox and UIMap are each built inactive and activated only
            // after their fields are set, so their Awake and OnEnable see complete references.
            var treasure3D = new GameObject("Treasure3D");
            treasure3D.SetActive(false);
            var burst = treasure3D.AddComponent<SpecialEffectTreasure3D>();
            burst.systemReturns = new[] { Make<ParticleSystem>("Return", treasure3D.transform) };
            // The end position is a bare transform; only its presence is needed for the burst to
            // start.
            burst.tran_EndPosition = new GameObject("BoxButton").transform;
            treasure3D.SetActive(true);
            Make<UIEffectTreasureBox>("UIEffectTreasureBox").effectTreasure = burst;
            var play = new GameObject("UIPlayTreasureBox");
            play.SetActive(false);
            var playBox = play.AddComponent<UIPlayTreasureBox>();
            playBox.btnTreasureBox = Make<UIButton>("Box", play.transform);
            playBox.labTrasureBoxNum = Make<UILabel>("Num", play.transform);
            playBox.m_SpecialEffectShake = Make<SpecialEffectShake>("Shake", play.transform);
            play.SetActive(true);
            var control = Make<UIControl>("UIControl");
            var map = new GameObject("UIMap");
            map.SetActive(false);
            map.transform.SetParent(control.transform);
            UIMap uiMap = map.AddComponent<UIMap>();
            uiMap.btnScreen = Make<UIButton>("Screen", map.transform);
            var points = Make<UITreasureBoxPoint>("Points", map.transform);
            points.prefabTreasureBoxPoint = Make<UISprite>("Point");
            map.SetActive(true);
            var boxes = Make<TreasureBoxControl>("TreasureBoxControl");
            boxes.treasureBoxGreen = BoxPrefab(TreasureBoxGrade.Green);
            boxes.treasureBoxYellow = BoxPrefab(TreasureBoxGrade.Yellow);
            boxes.treasureBoxRed = BoxPrefab(TreasureBoxGrade.Red);
            var detectors = new GameObject("AchievementCheckControl");
            Make<AcquireTreasureBox>("AcquireTreasureBox", detectors.transform);
            detectors.AddComponent<AchievementCheckControl>();
            // These steps give the control time to place the boxes and the map time to create its
            // markers before anything is counted.
            Host.Step(3, 0.05f);

            // Every city point must yield exactly one box under the control and one marker sprite,
            // so both counts equal the number of points.
            int count = TreasureBoxPointsData.GetTreasureBoxPoints_City_Number();
            Assert.Equal(count, boxes.transform.childCount);
            Assert.Equal(count, points.spr_TreasureBoxPoints.Length);
            // The car is put on the PlayerCar layer, the layer under which a box accepts the car
            // as the one touching it.
            var car = new GameObject("PlayerCar") { layer = LayerMask.NameToLayer("PlayerCar") };
            Collider body = car.AddComponent<BoxCollider>();
            TreasureBox first = boxes.transform.GetChild(0).GetComponent<TreasureBox>();
            // The trigger message is sent straight to the box with the car's collider, so no
            // physics simulation is needed for the pickup.
            Host.Send(first.gameObject, "OnTriggerEnter", body);
            Host.Step(1, 0.05f);

            Assert.Equal(1, TreasureBoxManage.hasTreasureBoxNum);
            Assert.Equal(first.treasureBoxGrade, TreasureBoxManage.m_treasureBoxs[0].grade);
            // Point ids are 1-based, so the state and marker arrays are read at pointID - 1; a
            // state of 1 marks that point as taken.
            Assert.Equal(1, TreasureBoxBrithManage.city_TreasureBoxsState[first.pointID - 1]);
            // Unity's bool conversion on a destroyed object yields false, so this checks that the
            // picked-up box was destroyed.
            Assert.False(first);
            Assert.False(points.spr_TreasureBoxPoints[first.pointID - 1].gameObject.activeSelf);
            Assert.Equal("1", playBox.labTrasureBoxNum.text);
            Assert.True(sounds.sound_UIGetItem.isPlaying);
            // The return particles become active once the 3D burst has been started by the pickup.
            Assert.True(burst.systemReturns[0].gameObject.activeSelf);
            Assert.Equal(1, AchievementStatisicsRecord.GetAcquireTreasureBoxNum());

            // with every slot taken a box stays where it is and the tip says so
            for (int i = 1; i < TreasureBoxManage.Length; i++) TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Green, Vector3.zero, 1);
            // Child 0 is now a different box, because the first one was destroyed after its
            // pickup.
            TreasureBox second = boxes.transform.GetChild(0).GetComponent<TreasureBox>();
            Host.Send(second.gameObject, "OnTriggerEnter", body);
            Host.Step(1, 0.05f);
            Assert.True(second && second.gameObject.activeSelf);
            Assert.Equal(UIEffectTip.tipTreasureBox, effect.uiEffectTip.lab_Info.text);
            // Only the first box left the control: the refused box stays, so the count drops by
            // one.
            Assert.Equal(count - 1, boxes.transform.childCount);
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

            // The red chest's timer is cut by its whole duration, so the remaining time is zero or
            // less and the chest may be opened at once.
            TreasureBoxManage.SetCurrentTreasureBox(TreasureBoxGrade.Red);
            TreasureBoxManage.ReduceTreasureBoxTime((int)TreasureBoxManage.RedTreasureBoxTime);
            Assert.True(TreasureBoxManage.GetTreasureBoxRemainTime() <= 0);
            TreasureBoxManage.OpenCurrentTreasureBox();
            control.createTreasureBoxOpen();
            // The long run of steps gives the opening screen time to lay out every gift and show
            // the continue button.
            Host.Step(150, 0.05f);

            var gifts = TreasureBoxOpenManage.GetListTreasureBoxGifts();
            Assert.Equal(RedGiftData.GiftCounts, gifts.Count);
            // The totals are rebuilt from the gift list: money gifts add their amount, while each
            // Power gift counts as exactly one point, so three Power gifts must raise the balance
            // by three.
            int goldWon = 0, diamondWon = 0, powerWon = 0;
            foreach (TreasureBoxGiftStruct g in gifts)
            {
                if (g.giftType == GiftType.Money && g.moneyType == MoneyType.Gold) goldWon += g.moneyNum;
                if (g.giftType == GiftType.Money && g.moneyType == MoneyType.Diamond) diamondWon += g.moneyNum;
                if (g.giftType == GiftType.TechnologyPoint && g.technologyPointType == TechnologyPointType.Power) powerWon++;
            }
            // At least one gift must be gold or diamonds, otherwise the balance checks below would
            // pass without crediting anything.
            Assert.True(goldWon + diamondWon > 0);
            Assert.Equal(gold + goldWon, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
            Assert.Equal(diamond + diamondWon, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.Equal(power + powerWon, PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power));
            // Opening clears the current chest back to the NULL grade.
            Assert.Equal(TreasureBoxGrade.NULL, TreasureBoxManage.currentTreasureBox.grade);
            Assert.Equal(RedGiftData.GiftCounts, open.m_uiGrid.transform.childCount);
            Assert.True(open.btnContinue.gameObject.activeSelf);
        }

        [Fact]
        public void RewardedVideoCutsFourHoursOnceUntilTheCooldownEnds()
        {
            Boot();
            Platform platform = Platform.Instance;
            TreasureBoxManage.IsCurrentTreasureBoxState = false;    // kept in memory from another test's chest
            TreasureBoxManage.SetCurrentTreasureBox(TreasureBoxGrade.Red);
            // The remaining time is read before the video, as the base for the four-hour cut.
            long remain = TreasureBoxManage.GetTreasureBoxRemainTime();
            var skip = new GameObject("SkipTime");
            skip.AddComponent<UISprite>();
            skip.AddComponent<UIButton>();
            Make<UILabel>("Hint", skip.transform);
            var ads = skip.AddComponent<UITreasureBoxFreeMovieAds>();
            // A few steps let the hint label be found and filled; with no video played yet it
            // offers the four-hour skip.
            Host.Step(2, 0.05f);
            Assert.Equal("SKIP 4H", ads.lab_AdMovieHint.text);

            UICamera.Click(skip);
            Host.Step(2, 0.05f);
            // The cut must be exactly 4 * 3600 = 14400 seconds, with up to 2 seconds for the clock
            // running during the steps: with 20000 left before, the value must lie between 5598
            // and 5600.
            Assert.InRange(TreasureBoxManage.GetTreasureBoxRemainTime(), remain - 4 * 3600 - 2, remain - 4 * 3600);
            // Playing a video starts the cooldown, so the next video is not ready and the button
            // is disabled.
            Assert.False(MovieAdsManage.IsReadyPlayNextMovie());
            Assert.False(ads.btnSkipTime.isEnabled);
            // While cooling down the hint shows a two-field countdown whose first field starts
            // with 0.
            Assert.Matches(@"0\d : \d\d", ads.lab_AdMovieHint.text);

            // a second video inside the cooldown is refused
            ads.SendMessage("OnClick");
            Assert.InRange(TreasureBoxManage.GetTreasureBoxRemainTime(), remain - 4 * 3600 - 2, remain - 4 * 3600);
        }

        /// <summary>
        /// The chest window under the shared UIControl, with its Free and Pay tabs and one slot
        /// button whose delegate picks slot index (as the scene wires it).
        /// </summary>
        internal static UITreasureBox ChestScreen(UIControl control)
        {
            var screen = new GameObject("UITreasureBox");
            screen.SetActive(false);
            screen.transform.SetParent(control.transform);
            var box = screen.AddComponent<UITreasureBox>();
            box.btnExit = Make<UIButton>("Exit", screen.transform);
            box.btnFree = Make<UIButton>("TabFree", screen.transform);
            box.btnPay = Make<UIButton>("TabPay", screen.transform);

            // The Free tab is built inactive for the same reason as the screen, so
            // UITreasureBoxFree wakes with its children already attached.
            var freeObject = new GameObject("Free");
            freeObject.SetActive(false);
            freeObject.transform.SetParent(screen.transform);
            var free = freeObject.AddComponent<UITreasureBoxFree>();
            free.treasureNoNull = new GameObject("Chest");
            free.treasureNoNull.transform.SetParent(freeObject.transform);
            free.treasureNull = new GameObject("NoChest");
            free.treasureNull.transform.SetParent(freeObject.transform);
            free.btnOpen = Make<UIButton>("Open", free.treasureNoNull.transform);
            free.btnOpen.gameObject.AddComponent<UIButtonTreasureBoxOpen>();
            free.btnUseDiamond = Make<UIButton>("UseDiamond", free.treasureNoNull.transform);
            var skip = new GameObject("SkipTime");
            skip.transform.SetParent(free.treasureNoNull.transform);
            skip.AddComponent<UISprite>();
            skip.AddComponent<UIButton>();
            Make<UILabel>("Hint", skip.transform);
            free.m_uiTreasureBoxFreeMovieAds = skip.AddComponent<UITreasureBoxFreeMovieAds>();
            free.lab_OpenBoxTime = Make<UILabel>("Time", free.treasureNoNull.transform);
            free.lab_TapToOpen = Make<UILabel>("TapToOpen", free.treasureNoNull.transform);
            free.lab_DiamondConsume = Make<UILabel>("Price", free.treasureNoNull.transform);
            free.treasureEffectFloat = Make<SpecialEffectFloat>("Float", free.treasureNoNull.transform);
            free.textureTreasureFloor = Make<UITexture>("Floor", free.treasureNoNull.transform);
            // One button is made for each of the TreasureBoxManage.Length slots, named Slot1
            // upward, under the Free tab so the tests can Find them by name.
            for (int i = 0; i < TreasureBoxManage.Length; i++)
            {
                // The loop variable is copied because a C# for loop shares one variable across
                // iterations; capturing i directly would make every delegate use its final value,
                // Length.
                int index = i;
                UIButton slot = Make<UIButton>("Slot" + (i + 1), freeObject.transform);
                // The sound component takes the 1-based slot number, while OnClickTreasureBox gets
                // the 0-based index.
                slot.gameObject.AddComponent<Sound_UIButtonTreasureBoxSelect>().treasureBoxIndex = i + 1;
                EventDelegate.Add(slot.onClick, () => free.OnClickTreasureBox(index));
            }
            box.m_uiTreasureBoxFree = free;

            var payObject = new GameObject("Pay");
            payObject.SetActive(false);
            payObject.transform.SetParent(screen.transform);
            var pay = payObject.AddComponent<UITreasureBoxPay>();
            pay.btnPurchaseDiamond = Make<UIButton>("Purchase", payObject.transform);
            pay.lab_DiamondNumber = Make<UILabel>("Price", payObject.transform);
            box.m_uiTreasureBoxPay = pay;
            control.uiTreasureBox = screen;
            return box;
        }

        [Fact]
        public void FreeChestCountsDownSpeedsUpAndOpens()
        {
            Boot();
            TutorialManage.RecordTutorialOperationState();
            var control = Make<UIControl>("UIControl");
            UITreasureBox box = ChestScreen(control);
            UITreasureBoxOpen open = OpenScreen(control);
            UITreasureBoxFree free = box.m_uiTreasureBoxFree;
            TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Yellow, Vector3.zero, 1);
            TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Green, Vector3.zero, 1);
            // The diamond balance is emptied and set to exactly 30, below the 48 the yellow
            // chest's time costs.
            PlayerPossessData.ReduceMoneyNum(MoneyType.Diamond, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            PlayerPossessData.AddMoneyNum(MoneyType.Diamond, 30);

            // Before any slot is chosen the Free tab shows the no-chest view.
            control.createTreasureBox();
            Host.Step(2, 0.05f);
            Assert.True(free.treasureNull.activeSelf);
            // Slot1 holds the yellow box added first; choosing it makes that box the current chest
            // and leaves one box among the held ones.
            UICamera.Click(free.transform.Find("Slot1").gameObject);
            Host.Step(2, 0.05f);
            Assert.Equal(TreasureBoxGrade.Yellow, TreasureBoxManage.currentTreasureBox.grade);
            Assert.Equal(1, TreasureBoxManage.hasTreasureBoxNum);
            // A fresh yellow chest shows between three and four hours left as hh : mm : ss, and
            // its speed-up price is 48 diamonds.
            Assert.Matches(@"0[34] : \d\d : \d\d", free.lab_OpenBoxTime.text);
            Assert.Equal("X 48", free.lab_DiamondConsume.text);

            // 30 diamonds do not pay for four hours
            string printed = Printed(() => UICamera.Click(free.btnUseDiamond.gameObject));
            Assert.Contains("Diamonds Shortage", printed);
            Assert.Equal(30, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));

            // The video cuts four hours, which is enough to finish the yellow chest, so the label
            // reads Ready and the tap hint appears.
            UICamera.Click(free.m_uiTreasureBoxFreeMovieAds.gameObject);
            Host.Step(2, 0.05f);
            Assert.Equal("Ready", free.lab_OpenBoxTime.text);
            Assert.True(free.lab_TapToOpen.gameObject.activeSelf);

            int gold = PlayerPossessData.GetMoneyNum(MoneyType.Gold);
            UICamera.Click(free.btnOpen.gameObject);
            // The current chest is cleared as part of the click itself, before any step runs.
            Assert.Equal(TreasureBoxGrade.NULL, TreasureBoxManage.currentTreasureBox.grade);
            Assert.True(control.uiTreasureBoxOpen.activeSelf);
            Host.Step(10, 0.05f);
            Assert.Equal(YellowGiftData.GiftCounts, TreasureBoxOpenManage.GetListTreasureBoxGifts().Count);
            Assert.True(PlayerPossessData.GetMoneyNum(MoneyType.Gold) > gold);

            // the green chest: half an hour, bought off for one hour's price
            UICamera.Click(free.transform.Find("Slot2").gameObject);
            Host.Step(2, 0.05f);
            int diamonds = PlayerPossessData.GetMoneyNum(MoneyType.Diamond);   // 30, or more if the gifts held diamonds
            UICamera.Click(free.btnUseDiamond.gameObject);
            // Half an hour is charged as one whole hour, so exactly timePriceOfHour is taken.
            Assert.Equal(diamonds - UITreasureBoxFree.timePriceOfHour, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Host.Step(2, 0.05f);
            Assert.Equal("Ready", free.lab_OpenBoxTime.text);
        }

        [Fact]
        public void AChestStartedAfterAnIdlePollCountsDownAndWholeHoursCostTheShownPrice()
        {
            Boot();
            TutorialManage.RecordTutorialOperationState();
            var control = Make<UIControl>("UIControl");
            UITreasureBox box = ChestScreen(control);
            UITreasureBoxFree free = box.m_uiTreasureBoxFree;
            TreasureBoxManage.AddMyTreasureBox(TreasureBoxGrade.Yellow, Vector3.zero, 1);
            // The balance is brought to 48, the price shown for four hours, so paying it must
            // leave exactly 0.
            PlayerPossessData.AddMoneyNum(MoneyType.Diamond, 48 - PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            control.createTreasureBox();
            UICamera.Click(box.btnFree.gameObject);
            Host.Step(2, 0.05f);

            // The result is ignored; the poll only has to happen while no chest runs, and the
            // countdown started next must still show three to four hours.
            TreasureBoxManage.GetTreasureBoxRemainTime();   // polled while no chest runs
            UICamera.Click(free.transform.Find("Slot1").gameObject);
            Host.Step(2, 0.05f);
            Assert.Matches(@"0[34] : \d\d : \d\d", free.lab_OpenBoxTime.text);

            // four whole hours left: the 48 diamonds shown pay for them
            Assert.Equal("X 48", free.lab_DiamondConsume.text);
            UICamera.Click(free.btnUseDiamond.gameObject);
            Assert.Equal(0, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Host.Step(2, 0.05f);
            Assert.Equal("Ready", free.lab_OpenBoxTime.text);
        }

        [Fact]
        public void PointsAreSavedAndLoadedWithDotDecimalsUnderACommaLocale()
        {
            var points = Make<TreasureBoxPoints>("TreasureBoxPoints");
            points.AddPoint();
            // The sample point has fractional coordinates, so a comma culture would change how
            // they are written.
            points.list_TreasureBoxPositions[0] = new Vector3(1.5f, 2f, -3.25f);
            string cwd = Environment.CurrentDirectory;
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // The working directory moves to a new temporary folder, so the relative path
                // written by SaveData lands there.
                Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
                // The culture is switched to one with comma decimals, as the name CommaDecimals
                // says; commas also separate the fields in the file.
                CultureInfo.CurrentCulture = GarageTests.CommaDecimals();
                points.SaveData();
                // The file holds the point count, then one line per point with its coordinates at
                // two decimals with a dot, a comma between each field.
                Assert.Equal(new[] { "1", "1,1.50,2.00,-3.25,1" }, File.ReadAllLines(@"Assets\Resources\GameData\TreasureBoxPoints_City.txt"));
                TreasureBoxPointsData.Init();
                // Loading is also expected to parse dot decimals under the comma culture, reading
                // the first city point as (10, 0.5, -10).
                Assert.Equal(new Vector3(10f, 0.5f, -10f), TreasureBoxPointsData.GetTreasureBoxPoints_CityData()[0].position);
            }
            finally
            {
                // Both the directory and the culture are restored in finally, so a failed
                // assertion cannot leave them changed for later tests.
                Environment.CurrentDirectory = cwd;
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PaidChestCostsDiamondsAndRefusesAShortage()
        {
            Boot();
            var control = Make<UIControl>("UIControl");
            UITreasureBox box = ChestScreen(control);
            OpenScreen(control);
            // The balance is set to 90, enough for one paid chest but not for a second.
            PlayerPossessData.AddMoneyNum(MoneyType.Diamond, 90 - PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            int carPoints = 0;
            // Car types are numbered from 1 to CarTypeCount, so the sum covers every type.
            for (int car = 1; car <= PlayerPossessData.CarTypeCount; car++) carPoints += PlayerPossessData.GetCarTypePoints(car);

            control.createTreasureBox();
            // The Pay tab replaces the Free tab.
            UICamera.Click(box.btnPay.gameObject);
            Assert.True(box.m_uiTreasureBoxPay.gameObject.activeSelf);
            Assert.False(box.m_uiTreasureBoxFree.gameObject.activeSelf);
            UICamera.Click(box.m_uiTreasureBoxPay.btnPurchaseDiamond.gameObject);
            // One purchase takes 50 diamonds: 90 becomes 40.
            Assert.Equal(40, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            int carPointsNow = 0;
            for (int car = 1; car <= PlayerPossessData.CarTypeCount; car++) carPointsNow += PlayerPossessData.GetCarTypePoints(car);
            // Every gift of a paid chest adds one car point, so the total rises by exactly
            // PayGiftData.GiftCounts.
            Assert.Equal(carPoints + PayGiftData.GiftCounts, carPointsNow);
            Assert.True(control.uiTreasureBoxOpen.activeSelf);
            Host.Step(10, 0.05f);

            // With 40 left the second purchase is refused, a shortage message is printed and the
            // balance does not change.
            string printed = Printed(() => UICamera.Click(box.m_uiTreasureBoxPay.btnPurchaseDiamond.gameObject));
            Assert.Contains("Diamonds Shortage", printed);
            Assert.Equal(40, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
        }

        [Fact]
        public void ProbabilityTestPrintsTheSpread()
        {
            Boot();
            string output = Printed(() =>
            {
                // ProbabilityTest prints its tally during the single step; the test checks only
                // that the Cars7 and Power entries appear.
                new GameObject("ProbabilityTest").AddComponent<ProbabilityTest>();
                Host.Step(1, 0.02f);
            });
            // The captured tally is echoed to the console so the spread can be read in the test
            // output.
            Console.WriteLine(output);
            Assert.Contains("Cars7 = ", output);
            Assert.Contains(" Power = ", output);
        }
    }
}
