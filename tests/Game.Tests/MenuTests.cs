// Menus: screens and the back key through UIControl, settings, the shop, loading and scene
// switching, ads and analytics through Platform.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Creates a new active GameObject holding one T. Because the object is active, Unity runs
        /// the component's Awake inside AddComponent, so any fields set afterwards are unseen by
        /// Awake. Use Screen when a component must find its fields already set when it wakes.
        /// </summary>
        private static T Widget<T>(string name) where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        /// <summary>The loading scene as its objects stand: the loading screen and the fake-loading hider.</summary>
        private static UILoading[] BuildLoadingScene()
        {
            // The array of one is the slot the builder fills: the UILoading only exists once the
            // host loads the loading scene, after this method has returned. Callers read element 0
            // after stepping.
            var built = new UILoading[1];
            // Registering a builder under the loading scene's name makes every later load of that
            // scene rebuild these objects. This includes the loads that UILoading.LoadScene makes
            // on its own.
            Host.SceneBuilders[SceneLoadingManage.Loading] = () =>
            {
                var go = new GameObject("UILoading");
                built[0] = go.AddComponent<UILoading>();
                built[0].loadingSprite = Widget<UISprite>("Bar");
                built[0].loadingInfo = Widget<UILabel>("Percent");
                built[0].loadingText = Widget<UILabel>("Dots");
                // HideFakeLoading sits on the same object as UILoading.
                // LoadingEnterFillsBarThenOpensScene expects its hide call in the log while the
                // bar is still filling.
                go.AddComponent<HideFakeLoading>();
            };
            return built;
        }

        /// <summary>Boots with the given saved balance (the balances are kept between boots otherwise).</summary>
        private static void BootWith(int gold, int diamonds)
        {
            // Both keys are written before Boot so that the boot reads these balances. The key
            // names must match the ones the tests later read back from PlayerPrefs.
            PlayerPrefs.SetInt("GOLDNUM", gold);
            PlayerPrefs.SetInt("DIAMONDNUM", diamonds);
            Boot();
        }

        /// <summary>The launch's sound singletons, their sources set before they wake as a scene sets them.</summary>
        private static void BuildSound(out AudioSource musicUI, out AudioSource buttonSound)
        {
            var music = new GameObject("PlayMusicControl");
            // The object stays inactive while its children and sources are attached.
            // PlayMusicControl therefore wakes with musicUI and musicScene already assigned.
            music.SetActive(false);
            var musicControl = music.AddComponent<PlayMusicControl>();
            musicControl.musicUI = musicUI = Widget<AudioSource>("MusicUI");
            musicControl.musicScene = Widget<AudioSource>("MusicScene");
            musicUI.transform.parent = musicControl.musicScene.transform.parent = music.transform;
            // Only the menu music source is set to loop. SettingsSwitchesAreSavedAndHeard checks
            // that this source is playing and later resumes.
            musicUI.loop = true;
            music.SetActive(true);
            var sound = new GameObject("PlaySoundControl").AddComponent<PlaySoundControl>();
            sound.sound_UIButton = buttonSound = Widget<AudioSource>("Button");
            buttonSound.transform.parent = sound.transform;
            // A clip with a 0.2 s length gives the button sound a real duration. isPlaying is true
            // just after a click and false again once that time has passed.
            buttonSound.clip = new AudioClip { length = 0.2f };
        }

        private static UIButton Button(string name, Transform parent)
        {
            // The parent is set after the button has woken. Handlers that look up their button in
            // the hierarchy only find it under parent once this line has run.
            UIButton button = Widget<UIButton>(name);
            button.transform.parent = parent;
            return button;
        }

        /// <summary>A screen as a scene holds it: an inactive child whose fields are set before it wakes.</summary>
        private static T Screen<T>(string name, Transform parent, Action<T> wire) where T : Component
        {
            var go = new GameObject(name);
            // The object is deactivated before the component is added. The component does not wake
            // until someone activates it, and Screen itself never does.
            go.SetActive(false);
            go.transform.parent = parent;
            T screen = go.AddComponent<T>();
            // wire fills the component's fields while it still sleeps. UIControl, or the test,
            // activates the screen later, and only then does it see the wiring.
            wire(screen);
            return screen;
        }

        private static SettingStateShow Switch(string name, Transform parent)
        {
            SettingStateShow show = Widget<SettingStateShow>(name);
            show.transform.parent = parent;
            // stateOn and stateOff are bare objects. The settings screen shows a switch position
            // by activating one of them, and the tests read activeSelf on each.
            show.stateOn = new GameObject("On");
            show.stateOff = new GameObject("Off");
            return show;
        }

        /// <summary>The main scene: the showroom, and the UI root with UIControl, the main menu and its popovers.</summary>
        private static UIControl BuildMainScene()
        {
            // The showroom car, the main camera with its look-at scripts and the gesture camera
            // are created first. UIControl and UIMain can then find them when the main scene
            // wakes.
            new GameObject("ShowCar").AddComponent<ShowCarControl>();
            var cam = new GameObject("Camera") { tag = TagManage.MainCamera };
            cam.AddComponent<CamLookAtCar>();
            cam.AddComponent<CamUICar>();
            var gestures = Widget<UICarCamera>("UICarCamera");
            gestures.mainGesture = Widget<GestureRecognition>("MainGesture");
            gestures.lookCarGesture = Widget<GestureRecognition>("LookCarGesture");
            UIControl control = new GameObject("UIRoot").AddComponent<UIControl>();
            // CarShow needs no fields, so its wire action is empty. It is only a target whose
            // activeSelf MainMenuButtonsOpenTheirScreens checks after Start is pressed.
            control.uiCarShow = Screen<Transform>("CarShow", control.transform, t => { }).gameObject;
            UIMain main = Screen<UIMain>("Main", control.transform, m =>
            {
                // Each name becomes a public field "btn"+name, for example btnStart or btnSetting,
                // set by reflection. If UIMain renames one of these fields, GetField returns null
                // and SetValue throws while the scene is built.
                foreach (string b in new[] { "Start", "Setting", "Sale", "Daily", "Screen" })
                    typeof(UIMain).GetField("btn" + b).SetValue(m, Button(b, m.transform));
            });
            // The settings, daily-bonus and flash-sale popovers are children of Main and point
            // back at it. The shown code keeps them hidden until UIMain or a button opens them.
            main.m_uiMainSetting = Screen<UIMainSetting>("Setting", main.transform, s =>
            {
                s.m_uiMain = main;
                s.btnMusic = Button("Music", s.transform);
                s.btnSound = Button("Sound", s.transform);
                // btnNotily and settingStateShowNotily are the field names as UIMainSetting
                // declares them. The objects are named "Notify" only for readability.
                s.btnNotily = Button("Notify", s.transform);
                s.btnCredits = Button("Credits", s.transform);
                s.uiCredits = new GameObject("Credits");
                s.settingStateShowMusic = Switch("MusicState", s.transform);
                s.settingStateShowSound = Switch("SoundState", s.transform);
                s.settingStateShowNotily = Switch("NotifyState", s.transform);
            });
            main.m_uiMainDailyBonus = Screen<UIMainDailyBonus>("Daily", main.transform, d =>
            {
                d.btnExit = Button("Exit", d.transform);
                d.btnGet = Button("Get", d.transform);
                // checkNetworkAccess is an empty stand-alone object. The daily bonus screen can
                // toggle it without anything else in the scene reacting.
                d.checkNetworkAccess = new GameObject("NoNetwork");
            });
            main.m_uiFlashSale = Screen<UIMainFlashSale>("Sale", main.transform, f =>
            {
                f.m_uiMain = main;
                // Same reflection pattern as Main: each name turns into a field such as btnFirst
                // or btnExit on UIMainFlashSale.
                foreach (string b in new[] { "First", "Second", "Third", "Exit" })
                    typeof(UIMainFlashSale).GetField("btn" + b).SetValue(f, Button(b, f.transform));
            });
            // uiMain is assigned only after all three popovers are wired into main. UIControl's
            // references are complete before the scene builder returns control.
            control.uiMain = main.gameObject;
            control.uiRating = Screen<UIRating>("Rating", control.transform, r =>
            {
                r.btnRate = Button("Rate", r.transform);
                r.btnExit = Button("Later", r.transform);
            }).gameObject;
            control.uiShop = Screen<UIShop>("Shop", control.transform, shop =>
            {
                shop.btnExit = Button("Exit", shop.transform);
                shop.btnGoldTab = Button("GoldTab", shop.transform);
                shop.btnDiamondTab = Button("DiamondTab", shop.transform);
                shop.uiGold = new GameObject("Gold");
                shop.uiDiamond = new GameObject("Diamond");
                shop.other = new GameObject("Other");
            }).gameObject;
            control.uiExit = Screen<UIExit>("Exit", control.transform, e =>
            {
                e.btnBack = Button("Back", e.transform);
                e.btnConfirm = Button("Confirm", e.transform);
                e.other = new GameObject("Other");
            }).gameObject;
            return control;
        }

        internal static UIControl LoadMainScene()
        {
            UIControl[] control = new UIControl[1];
            // The builder stores the UIControl in the array when the host loads the main scene.
            // control[0] is therefore only valid after LoadScene below has run.
            Host.SceneBuilders[SceneLoadingManage.Main] = () => control[0] = BuildMainScene();
            // The load type is a static that UIControl reads on startup. It is set here so that
            // every test starts from the main menu rather than from whatever mode an earlier test
            // left.
            UIControl.uiControlLoadType = UIControl.UIControlLoadType.Main;
            // The daily bonus reminds once a run; each test is a fresh run.
            typeof(DailyBonusManage).GetField("IsRemindRewardState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // Loading the scene runs the builder, and the twenty steps give the screens time to
            // wake and run their opening effects. One of these effects is the first-launch daily
            // bonus popup the tests assert on.
            Host.LoadScene(SceneLoadingManage.Main);
            Host.Step(20);
            return control[0];
        }

        private static void PressEscape(int held = 1)
        {
            // The key is held for held steps and then released. The default of one step is a
            // single press, and BackKeyClosesTopScreenThenAsksToExit passes 15 to show that a long
            // hold still counts once.
            Host.SetKey(KeyCode.Escape, true);
            Host.Step(held);
            Host.SetKey(KeyCode.Escape, false);
            // The hide effect takes 0.2 s, then the handler below becomes live after 0.3 s.
            Host.Step(20);
        }

        [Fact]
        public void BackKeyClosesTopScreenThenAsksToExit()
        {
            // Zero balances and a fresh platform object. The first launch therefore shows the
            // daily bonus over the main menu.
            BootWith(0, 0);
            new GameObject("Platform").AddComponent<Platform>();
            UIControl control = LoadMainScene();
            UIMain main = control.uiMain.GetComponent<UIMain>();
            UIExit exit = control.uiExit.GetComponent<UIExit>();
            Assert.True(main.m_uiMainDailyBonus.gameObject.activeSelf);

            // The first press closes only the topmost screen, the daily bonus. The exit dialog
            // must stay closed after it.
            PressEscape();
            Assert.False(main.m_uiMainDailyBonus.gameObject.activeSelf);
            Assert.False(exit.gameObject.activeSelf);

            // With nothing left above the main menu, the next press opens the exit dialog over it.
            // The main menu stays active underneath.
            PressEscape();
            Assert.True(exit.gameObject.activeSelf);
            Assert.True(main.gameObject.activeSelf);

            // A key held for half a second acts once.
            string log = Printed(() => PressEscape(15));
            // While the exit dialog is open, escape closes it and asks the platform to hide its
            // small full-screen ad. This ad is also how the dialog was presented.
            Assert.Contains("internalHideFullScreenSmall", log);
            Assert.False(exit.gameObject.activeSelf);
            Assert.True(main.gameObject.activeSelf);

            PressEscape();
            // Confirming exit schedules the notification alarm before quitting. Both calls show up
            // in the printed log.
            log = Printed(() => UICamera.Click(exit.btnConfirm.gameObject));
            Assert.Contains("setNotificationAlarm", log);
            Assert.Contains("Application.Quit", log);
        }

        [Fact]
        public void MainMenuButtonsOpenTheirScreens()
        {
            BootWith(0, 0);
            new GameObject("Platform").AddComponent<Platform>();
            UIControl control = LoadMainScene();
            UIMain main = control.uiMain.GetComponent<UIMain>();

            // A first launch has a daily bonus waiting, so it pops up over the menu.
            Assert.True(main.gameObject.activeSelf);
            Assert.True(main.m_uiMainDailyBonus.gameObject.activeSelf);

            // Clicking Setting while the daily bonus is open closes the bonus and opens settings.
            // Only one popover is shown at a time.
            UICamera.Click(main.btnSetting.gameObject);
            Host.Step(20);
            Assert.False(main.m_uiMainDailyBonus.gameObject.activeSelf);
            Assert.True(main.m_uiMainSetting.gameObject.activeSelf);

            // A second click on the same button toggles the settings popover closed.
            UICamera.Click(main.btnSetting.gameObject);
            Host.Step(20);
            Assert.False(main.m_uiMainSetting.gameObject.activeSelf);

            UICamera.Click(main.btnDaily.gameObject);
            Host.Step(20);
            Assert.True(main.m_uiMainDailyBonus.gameObject.activeSelf);
            PressEscape();
            Assert.False(main.m_uiMainDailyBonus.gameObject.activeSelf);

            // Start hides the main menu and activates the car showroom screen assigned to
            // uiCarShow.
            UICamera.Click(main.btnStart.gameObject);
            Host.Step(20);
            Assert.False(main.gameObject.activeSelf);
            Assert.True(control.uiCarShow.activeSelf);
        }

        [Fact]
        public void SettingsSwitchesAreSavedAndHeard()
        {
            BootWith(0, 0);
            // Music and sound are forced on before the scene loads. The switches and the
            // MusicSetUp created below start from a known state regardless of earlier tests.
            GameData.SetMusicState(true);
            GameData.SetSoundState(true);
            new GameObject("Platform").AddComponent<Platform>();
            BuildSound(out AudioSource musicUI, out AudioSource buttonSound);
            UIControl control = LoadMainScene();
            // MusicSetUp is created after the scene, and it is what starts musicUI. The assertion
            // that the music is playing comes only after it exists.
            Widget<MusicSetUp>("MenuMusic");
            UIMain main = control.uiMain.GetComponent<UIMain>();
            UIMainSetting setting = main.m_uiMainSetting;
            // The button sound is attached only to btnMusic. Clicking the music switch is
            // therefore how the test hears whether the sound setting is on.
            setting.btnMusic.gameObject.AddComponent<UIButtonSound>();
            UICamera.Click(main.btnSetting.gameObject);
            Host.Step(20);
            Assert.True(musicUI.isPlaying);
            Assert.True(setting.settingStateShowMusic.stateOn.activeSelf);

            // With sound still on, the click itself plays the button sound. The music source then
            // stops and the switch shows off.
            UICamera.Click(setting.btnMusic.gameObject);
            Assert.True(buttonSound.isPlaying);
            Assert.False(musicUI.isPlaying);
            Assert.True(setting.settingStateShowMusic.stateOff.activeSelf);
            UICamera.Click(setting.btnSound.gameObject);
            UICamera.Click(setting.btnNotily.gameObject);
            Assert.False(setting.settingStateShowSound.stateOn.activeSelf);
            Assert.False(setting.settingStateShowNotily.stateOn.activeSelf);
            Assert.False(Platform.IsNotificationOn());
            // The default of 1 passed to GetInt means a missing key would read 1. Getting 0 proves
            // the switch wrote its state to PlayerPrefs.
            Assert.Equal(0, PlayerPrefs.GetInt("MUSICSTATE", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("SOUNDSTATE", 1));

            // With sound off a button is silent; music comes back where it paused.
            Host.Step(10);
            UICamera.Click(setting.btnMusic.gameObject);
            Assert.False(buttonSound.isPlaying);
            Assert.True(musicUI.isPlaying);
            Assert.True(setting.settingStateShowMusic.stateOn.activeSelf);
            // Turning sound back on makes the next click on the music switch audible again. That
            // click turns music off, and the click after it turns music back on before the test
            // closes settings.
            UICamera.Click(setting.btnSound.gameObject);
            UICamera.Click(setting.btnMusic.gameObject);
            Assert.True(buttonSound.isPlaying);
            UICamera.Click(setting.btnMusic.gameObject);

            PressEscape();
            Assert.False(setting.gameObject.activeSelf);
            // Sound is turned back on because the setting lives in PlayerPrefs and would otherwise
            // carry into later tests.
            GameData.SetSoundState(true);
        }

        [Fact]
        public void QualityFollowsDeviceMemory()
        {
            // isSetted is a static flag. Clearing it lets the next QuailtySet apply the quality
            // settings again, as on a fresh launch.
            QuailtySet.isSetted = false;
            // Anti-aliasing starts at 8, so the drop to 2 below shows that the first QuailtySet
            // rewrote it.
            QualitySettings.antiAliasing = 8;
            Widget<QuailtySet>("Quality");

            // The stand-in device has 512 MB of graphics memory and 2 GB of memory.
            Assert.Equal(Quality.Medium, QuailtyManage.GetGMemoryQuality());
            // Graphics memory and main memory are rated separately: the graphics side gives Medium
            // and the main memory side gives High.
            Assert.Equal(Quality.High, QuailtyManage.GetCMemoryQuality());
            Assert.Equal(2, QualitySettings.antiAliasing);
            Assert.True(QuailtyManage.GetGMemoryQuality() > MemoryQuailty.FourGMemory && QuailtyManage.GetGMemoryQuality() <= MemoryQuailty.SixGMemory);

            // Once the flag is set, a second QuailtySet leaves anti-aliasing alone. The 8 written
            // just before survives.
            QualitySettings.antiAliasing = 8;
            Widget<QuailtySet>("Again");
            Assert.Equal(8, QualitySettings.antiAliasing);
        }

        /// <summary>A shop entrance whose gold and diamond counts each show in seven digit sprites.</summary>
        private static UIShopEntrance BuildShopEntrance(Transform parent = null)
        {
            var go = new GameObject("ShopEntrance");
            // The entrance wakes only after its buttons, number objects and digit sprites exist,
            // so it can render both balances at once.
            go.SetActive(false);
            go.transform.parent = parent;
            var entrance = go.AddComponent<UIShopEntrance>();
            entrance.btnGold = Widget<UIButton>("Gold");
            entrance.btnDiamond = Widget<UIButton>("Diamond");
            entrance.goldNum = new GameObject("GoldNum");
            entrance.diamondNum = new GameObject("DiamondNum");
            // Each number gets seven digit sprites, added as children in order. Digits reads them
            // back in that same child order.
            for (int i = 0; i < 7; i++)
            {
                Widget<UISprite>("Digit").transform.parent = entrance.goldNum.transform;
                Widget<UISprite>("Digit").transform.parent = entrance.diamondNum.transform;
            }
            go.SetActive(true);
            return entrance;
        }

        private static string Digits(GameObject number)
        {
            // The sprite names are joined in hierarchy order, so the first entry is the first
            // digit sprite. For 15000 the expected string lists 0,0,0,5,1, which is the lowest
            // digit first, and the last two sprites show no digit.
            return string.Join(",", Array.ConvertAll(number.GetComponentsInChildren<UISprite>(), s => s.spriteName));
        }

        [Fact]
        public void ShopDiamondsArriveOnlyWhenPurchaseIsReported()
        {
            // Every flash sale is over, so the shop opens at once.
            PlayerPrefs.SetInt("ISFINISHFLASHSALESTATE", 1);
            BootWith(0, 0);
            new GameObject("Platform").AddComponent<Platform>();
            UIControl control = LoadMainScene();
            // Escape closes the first-launch daily bonus so that the shop opens over an uncovered
            // main menu.
            PressEscape();
            // UIEffect with its get-show screen is where the shop displays a reward. The test
            // reads the number label and its activeSelf after a purchase.
            UIEffect effect = Widget<UIEffect>("UIEffect");
            effect.uiEffectGetShow = Screen<UIEffectGetShow>("GetShow", effect.transform, g =>
            {
                g.sprSign = Widget<UISprite>("Sign");
                g.labNumber = Widget<UILabel>("Number");
            });
            UIShop shop = control.uiShop.GetComponent<UIShop>();
            UIShopEntrance entrance = BuildShopEntrance(control.uiMain.transform);
            // The entrance's diamond button opens the shop on the diamond tab. The tab buttons
            // then swap which of uiGold and uiDiamond is active.
            UICamera.Click(entrance.btnDiamond.gameObject);
            Host.Step(20);
            Assert.True(shop.uiDiamond.activeSelf);
            UICamera.Click(shop.btnGoldTab.gameObject);
            Assert.True(shop.uiGold.activeSelf);
            Assert.False(shop.uiDiamond.activeSelf);
            UICamera.Click(shop.btnDiamondTab.gameObject);
            Assert.True(shop.uiDiamond.activeSelf);

            // PurchaseMoney for diamond pack 2 asks billing for diamond_499 and returns false.
            // Billing reports that the product was not bought, and the balance and the reward
            // effect are left untouched.
            string log = Printed(() => Assert.False(ShopManage.PurchaseMoney(MoneyType.Diamond, 2)));
            Assert.Contains("diamond_499 was not bought", log);
            Assert.Equal(0, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.False(effect.uiEffectGetShow.gameObject.activeSelf);

            // Diamonds are only credited when the platform reports success for diamond_499. That
            // adds 90, saves it under DIAMONDNUM, shows "+ X 90" and turns ads off.
            Platform.Instance.OnPurchaseSuccess("diamond_499");
            Assert.Equal(90, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.Equal(90, PlayerPrefs.GetInt("DIAMONDNUM", 0));
            Assert.Equal("+ X 90", effect.uiEffectGetShow.labNumber.text);
            Assert.True(effect.uiEffectGetShow.gameObject.activeSelf);
            Assert.True(Platform.IsAdsFree());

            // After the shop closes, the entrance's gold button reopens it on the gold tab instead
            // of the last tab used.
            UICamera.Click(shop.btnExit.gameObject);
            Host.Step(20);
            Assert.False(shop.gameObject.activeSelf);
            UICamera.Click(entrance.btnGold.gameObject);
            Host.Step(20);
            Assert.True(shop.uiGold.activeSelf);
            Assert.False(shop.uiDiamond.activeSelf);
        }

        [Fact]
        public void GoldCostsDiamondsAndIsRefusedWhenTooFew()
        {
            // Starting with 90 diamonds: gold pack 2 costs more than 90, while gold pack 1 costs
            // 50 (90 to 40) and gives 15000 gold.
            BootWith(0, 90);
            UIShopEntrance entrance = BuildShopEntrance();
            string bought = null;
            // The listener records type, amount and pack index as one string. It stays null if a
            // refused purchase never notifies.
            ShopManage.MoneyPurchaseDelegate listener = (type, num, index) => bought = type + " " + num + " " + index;
            // The listener is registered through a static method. The finally block removes it so
            // later tests do not feed it.
            ShopManage.RegisterOnMoneyPurchaseListener(listener);
            try
            {
                Assert.False(ShopManage.PurchaseMoney(MoneyType.Gold, 2));
                Assert.Null(bought);
                Assert.Equal(90, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));

                Assert.True(ShopManage.PurchaseMoney(MoneyType.Gold, 1));
                Assert.Equal("Gold 15000 1", bought);
                Assert.Equal(40, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
                Assert.Equal(15000, PlayerPossessData.GetMoneyNum(MoneyType.Gold));
                // The entrance updates its gold digits from the purchase. 15000 appears digit by
                // digit from the lowest, with the two unused sprites blank.
                Assert.Equal("Num_0,Num_0,Num_0,Num_5,Num_1,,", Digits(entrance.goldNum));
            }
            finally { ShopManage.UnRegisterOnMoneyPurchaseListener(listener); }
        }

        [Fact]
        public void ShopEntranceStillShowsDiamondsWhenGoldOutgrowsItsDigits()
        {
            // 12345678 has eight digits, one more than the seven gold sprites. The test checks
            // that this overflow still leaves the diamond count of 5 drawn.
            BootWith(12345678, 5);
            UIShopEntrance entrance = BuildShopEntrance();
            Assert.Equal("Num_5,,,,,,", Digits(entrance.diamondNum));
        }

        [Fact]
        public void ShopPackButtonsBuyGoldOrGoToBilling()
        {
            PlayerPrefs.SetInt("ISFINISHFLASHSALESTATE", 1);
            BootWith(0, 140);
            new GameObject("Platform").AddComponent<Platform>();
            UIControl control = LoadMainScene();
            UIEffect effect = OffersTests.NewEffects();
            UIShop shop = control.uiShop.GetComponent<UIShop>();
            // The pack buttons are added to the tabs before createShop. The shop then finds them
            // as children of uiGold and uiDiamond when it opens.
            UIButton[] gold = { Button("Pack1", shop.uiGold.transform), Button("Pack2", shop.uiGold.transform) };
            UIButton[] diamond = { Button("Pack1", shop.uiDiamond.transform), Button("Pack2", shop.uiDiamond.transform) };
            // The static moneyType chooses the tab createShop opens on, here the gold tab.
            UIShop.moneyType = MoneyType.Gold;
            control.createShop();
            Host.Step(20);

            // The second gold pack costs 100 diamonds (140 to 40) and gives 31000 gold. The reward
            // effect shows the gold amount.
            UICamera.Click(gold[1].gameObject);
            Assert.Equal(40, PlayerPrefs.GetInt("DIAMONDNUM"));
            Assert.Equal(31000, PlayerPrefs.GetInt("GOLDNUM"));
            Assert.Equal("+ X 31000", effect.uiEffectGetShow.labNumber.text);
            // The first pack needs 50 diamonds, but only 40 are left. The shop shows a shortage
            // toast and both balances stay as they were.
            string log = Printed(() => UICamera.Click(gold[0].gameObject));
            Assert.Contains("[Toast] Diamonds Shortage", log);
            Assert.Equal(40, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.Equal(31000, PlayerPossessData.GetMoneyNum(MoneyType.Gold));

            UICamera.Click(shop.btnDiamondTab.gameObject);
            // The two diamond packs ask billing for diamond_199 and diamond_499. Neither is paid,
            // so the diamond balance stays at 40.
            log = Printed(() => { UICamera.Click(diamond[0].gameObject); UICamera.Click(diamond[1].gameObject); });
            Assert.Contains("diamond_199 was not bought", log);
            Assert.Contains("diamond_499 was not bought", log);
            Assert.Equal(40, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
        }

        [Fact]
        public void MoreGamesOpensStoreAndClearsItsSign()
        {
            // MOREGAMESTATE set to 1 is what shows the sign. The object is activated only after
            // sgin is assigned, so UIMoreGame sees the sign when it wakes.
            PlayerPrefs.SetInt("MOREGAMESTATE", 1);
            BootWith(0, 0);
            new GameObject("Platform").AddComponent<Platform>();
            var go = new GameObject("MoreGame");
            go.SetActive(false);
            UIMoreGame more = go.AddComponent<UIMoreGame>();
            more.sgin = Widget<UISprite>("Sign");
            go.SetActive(true);
            Assert.True(more.sgin.gameObject.activeSelf);
            int clicks = 0;
            Action counter = () => clicks++;
            UIMoreGame.RegisterOnMoreGameClickAction(counter);

            // One click opens the store through the platform and calls each registered click
            // action. It also clears both the sign and its saved state.
            string log = Printed(() => UICamera.Click(go));
            // The click action is unregistered before the assertions, because the registration is
            // static and would outlive this test.
            UIMoreGame.UnRegisterOnMoreGameClickAction(counter);

            Assert.Contains("internalMoreGames", log);
            Assert.Equal(1, clicks);
            Assert.False(more.sgin.gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("MOREGAMESTATE", 1));
        }

        [Fact]
        public void PauseAdWaitsFifteenSecondsAfterLastOne()
        {
            var conditions = new RenteTor.FullScreenAdsConditions();
            // Fourteen one-second steps leave the pause ad unavailable, and the fifteenth makes it
            // available. PauseDisplayed restarts the wait. timeScale is a global Unity setting, so
            // the test sets it back to 1 at the end.
            Time.timeScale = 0f;
            Host.Step(14, 1f);
            Assert.False(conditions.PauseConditionsMet());
            Host.Step(1, 1f);
            Assert.True(conditions.PauseConditionsMet());
            conditions.PauseDisplayed();
            Assert.False(conditions.PauseConditionsMet());
            Time.timeScale = 1f;
        }

        [Fact]
        public void RatingPausesHandsOffAndResumes()
        {
            BootWith(0, 0);
            new GameObject("Platform").AddComponent<Platform>();
            UIControl control = LoadMainScene();
            PressEscape();
            // A disabled GameControl is present because the rating screen pauses and resumes
            // through GameControl's static listeners.
            Widget<GameControl>("GameControl").enabled = false;
            // With no listener the rating still opens and closes.
            control.createRating();
            Host.Step(20);
            UICamera.Click(control.uiRating.GetComponent<UIRating>().btnExit.gameObject);
            Host.Step(20);
            Assert.False(control.uiRating.activeSelf);
            string events = string.Empty;
            Action paused = () => events += "pause ", resumed = () => events += "resume ";
            GameControl.RegisterOnPauseListener(paused);
            GameControl.RegisterOnResumeListener(resumed);
            try
            {
                // Opening the rating fires the pause listeners once.
                control.createRating();
                Host.Step(20);
                Assert.True(control.uiRating.activeSelf);
                Assert.Equal("pause ", events);

                // The back key does not close it.
                PressEscape();
                Assert.True(control.uiRating.activeSelf);

                // Rate opens the store rating through the platform and fires resume straight away.
                // The screen itself closes over the following steps.
                string log = Printed(() => UICamera.Click(control.uiRating.GetComponent<UIRating>().btnRate.gameObject));
                Assert.Contains("internalRating", log);
                Assert.Equal("pause resume ", events);
                Host.Step(20);
                Assert.False(control.uiRating.activeSelf);
            }
            finally
            {
                // Both listeners are removed even if an assertion fails, since GameControl keeps
                // them statically.
                GameControl.UnRegisterOnPauseListener(paused);
                GameControl.UnRegisterOnResumeListener(resumed);
            }
        }

        [Fact]
        public void MainAppearScalesInItsChildrenWhenNoneAreListed()
        {
            MainAppear appear = Screen<MainAppear>("Main", null, m =>
            {
                // Empty lists, not null ones, make MainAppear fall back to its own
                // SpecialEffectScale children.
                m.effectScale_01 = new SpecialEffectScale[0];
                m.effectScale_02 = new SpecialEffectScale[0];
            });
            SpecialEffectScale[] items = { Widget<SpecialEffectScale>("Item1"), Widget<SpecialEffectScale>("Item2") };
            foreach (SpecialEffectScale item in items)
            {
                // OnAwake is off so the items do not start scaling on their own. Only
                // StartEffectAppear drives them.
                item.OnAwake = false;
                item.transform.parent = appear.transform;
            }
            appear.gameObject.SetActive(true);

            appear.StartEffectAppear();
            // The second child gets a 0.05 s wait, so children found this way appear one after
            // another.
            Assert.Equal(0.05f, items[1].waitTime);
        }

        [Fact]
        public void ScrollBarCrossesItsFloorAsTheContentScrolls()
        {
            UIScrollView view = Widget<UIScrollView>("View");
            // The panel clips a 600-wide window, and the grid's six cells make the content the
            // test treats as 1200 wide.
            view.gameObject.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 600f, 200f);
            UIGrid grid = Widget<UIGrid>("Grid");
            grid.transform.parent = view.transform;
            for (int i = 0; i < 6; i++) new GameObject("Cell").transform.parent = grid.transform;
            UIMyScrollViewBar bar = Screen<UIMyScrollViewBar>("Bar", null, b =>
            {
                b.scrollView = view;
                b.sprFloor = Widget<UISprite>("Floor");
                // With a 400-wide floor the bar is 400 × 600/1200 = 200 wide. It can travel 400 −
                // 200 = 200, so halfway puts it at 100.
                b.sprFloor.width = 400;
                b.sprProgressBar = Widget<UISprite>("Progress");
            });
            bar.gameObject.SetActive(true);

            // Halfway through 1200 of content seen 600 at a time: the 200-wide bar is halfway along its floor.
            view.transform.localPosition = new Vector3(-300f, 0f, 0f);
            // One step lets the bar read the new scroll position before its width and offset are
            // checked.
            Host.Step(1);
            Assert.Equal(200, bar.sprProgressBar.width);
            Assert.Equal(100f, bar.sprProgressBar.transform.localPosition.x, 3);
        }

        [Fact]
        public void BackToMainDropsDrivingObjects()
        {
            Boot();
            DriveRig.NewCommonSetting();
            CarControl car = DriveRig.NewCar();
            // The car and the common-settings singleton survive scene loads on their own. Only the
            // DeleteDontDestroyOnLoad object built by the main scene removes them.
            UnityEngine.Object.DontDestroyOnLoad(car.gameObject);
            // The day/night object is disabled, but its singleton still has to be gone after the
            // trip back to the main scene.
            Widget<_DayNightControl>("DayNight").enabled = false;
            BuildLoadingScene();
            Host.SceneBuilders[SceneLoadingManage.Main] = () => Widget<DeleteDontDestroyOnLoad>("Delete");

            // Both objects still exist right after the load starts. They are only cleared once the
            // loading scene has handed over to the main scene during the 200 steps.
            UILoading.LoadScene(SceneLoadingManage.Main);
            Assert.True(car != null && SingletonDontDestroy<CarCommonSetting>.Instance != null);
            Host.Step(200);

            Assert.Equal(SceneLoadingManage.Main, Application.loadedLevelName);
            // Comparing a UnityEngine.Object with == null is true once Unity has destroyed it, so
            // these checks prove destruction, not just that a reference was dropped.
            Assert.True(car == null);
            Assert.True(SingletonDontDestroy<CarCommonSetting>.Instance == null);
            Assert.True(SingletonDontDestroy<_DayNightControl>.Instance == null);
        }

        [Fact]
        public void AnalyticsEventsReachActivityNamedByTitle()
        {
            new GameObject("Platform").AddComponent<Platform>();
            string log = Printed(() =>
            {
                // Each record passes a title, an event id and up to two values. The trailing
                // values become the label, for example 4 and 2 become Car_4_Lv_2, and Trial with 3
                // becomes Trial_3.
                FlurryManage.FlurryRecord(FlurryTitleID.Store, (int)FlurryStoreNameID.Levelup_Brake_Purchase, 4, 2);
                FlurryManage.FlurryRecord(FlurryTitleID.SmallGame, (int)FlurrySmallGameID.Start_Count, (int)SmallGameType.Trial, 3);
                FlurryManage.FlurryRecord(FlurryTitleID.View, (int)FlurryViewNameID.Ads_Show, 9);
                FlurryManage.FlurryRecord(FlurryTitleID.Guide, (int)FlurryGuideNameID.Process, 13);
            });

            Assert.Contains("[Analytics] Store | Levelup_Brake_Purchase | Car_4_Lv_2", log);
            Assert.Contains("[Analytics] SmallGame | Start_Count | Trial_3", log);
            Assert.Contains("[Analytics] View | Ads_Show | Ads_Movie", log);
            // A tutorial step past the last is not recorded.
            Assert.DoesNotContain("Guide", log);
        }

        [Fact]
        public void AdsClicksAndPurchasesAreRecordedForAnalytics()
        {
            BootWith(0, 90);
            new GameObject("Platform").AddComponent<Platform>();
            // The step after FlurryControl wakes lets it hook up its listeners before the clicks
            // and purchases below.
            Widget<FlurryControl>("FlurryControl");
            UIMoreGame more = Widget<UIMoreGame>("MoreGame");
            Host.Step(1);

            string log = Printed(() =>
            {
                UICamera.Click(more.gameObject);
                // One small exit ad is recorded twice, as Ads_Our and as Ads_All.
                Platform.ShowFullScreenExitSmall();
                Assert.False(ShopManage.PurchaseMoney(MoneyType.Diamond, 1));
                // With 90 diamonds, gold pack 1 succeeds and is recorded under Charge as
                // Glod_Pack1.
                Assert.True(ShopManage.PurchaseMoney(MoneyType.Gold, 1));
            });

            Assert.Contains("[Analytics] View | MoreGame_Click | Click_Count", log);
            Assert.Contains("[Analytics] View | Ads_Show | Ads_Our", log);
            Assert.Contains("[Analytics] View | Ads_Show | Ads_All", log);
            Assert.Contains("[Analytics] Charge | Glod_Buy | Glod_Pack1", log);
            // Billing answers unpaid, so no diamond purchase is recorded.
            Assert.DoesNotContain("Diamond_Buy", log);
        }

        [Fact]
        public void LoadingEnterFillsBarThenOpensScene()
        {
            new GameObject("Platform").AddComponent<Platform>();
            // The flag is cleared so that true afterwards can only come from this load's
            // HideFakeLoading.
            HideFakeLoading.IsHideFakeLoading = false;
            UILoading[] loading = BuildLoadingScene();

            string log = Printed(() =>
            {
                UILoading.LoadScene(SceneLoadingManage.City);
                // LoadScene switches to the loading scene at once, and the target scene follows
                // later.
                Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
                Host.Step(6);
            });

            // After six steps the bar is partway filled. The percent label is the fill times 100,
            // truncated: a fill of 0.437 reads "43%".
            Assert.InRange(loading[0].loadingSprite.fillAmount, 0.05f, 0.95f);
            Assert.Equal((int)(loading[0].loadingSprite.fillAmount * 100) + "%", loading[0].loadingInfo.text);
            Assert.Contains("internalHideFakeLoading", log);
            Assert.True(HideFakeLoading.IsHideFakeLoading);

            // Twenty more steps still leave the loading scene showing. The switch to the city only
            // happens within the next 200 steps, and the label ends at "100%".
            Host.Step(20);
            Assert.Equal(SceneLoadingManage.Loading, Application.loadedLevelName);
            Host.Step(200);
            Assert.Equal(SceneLoadingManage.City, Application.loadedLevelName);
            Assert.Equal("100%", loading[0].loadingInfo.text);
        }

        [Fact]
        public void LoadingSwitchShowsOnlyDots()
        {
            UILoading[] loading = BuildLoadingScene();

            // The Switch loading type hides the bar and the percent label. Only the dots text
            // animates, and after two 0.1 s steps it reads two dots.
            UILoading.LoadScene(SceneLoadingManage.Seaport, UILoading.LoadingType.Switch);
            Host.Step(2, 0.1f);

            Assert.False(loading[0].loadingSprite.gameObject.activeSelf);
            Assert.False(loading[0].loadingInfo.gameObject.activeSelf);
            Assert.Equal("Loading . .", loading[0].loadingText.text);
            Host.Step(200);
            Assert.Equal(SceneLoadingManage.Seaport, Application.loadedLevelName);
        }
    }
}
