// Garage: the showroom car and cameras, browsing, buying, upgrading and painting cars, and
// choosing a garage, through the screens' buttons down to the saved state.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CarFactory;
using UnityEngine;
using WelveVo;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test boots the game data again and wires the scene objects and screen fields by hand
    /// before driving them, because the base constructor has already reset the host's objects and
    /// saved preferences.
    /// </summary>
    public class GarageTests : GameTest
    {
        /// <summary>
        /// Set by BuildShowroom and read by the two camera tests; it stays null in tests that never
        /// build the showroom.
        /// </summary>
        private CamUICar camUICar;
        /// <summary>
        /// The screens' root, created in BootGarage. Screen parents every screen under it, and each
        /// Build method stores its screen in one of its fields so that its create methods can open
        /// that screen.
        /// </summary>
        private UIControl uiControl;

        /// <summary>Boots with a saved car, balances and points, and builds the screens' root.</summary>
        private void BootGarage(int carID, int gold, int technologyPoints = 0)
        {
            // The keys are written before Boot, so the game data booted next starts from this car,
            // this gold and these points, with zero diamonds.
            PlayerPrefs.SetInt("PLAYERCARID", carID);
            PlayerPrefs.SetInt("GOLDNUM", gold);
            PlayerPrefs.SetInt("DIAMONDNUM", 0);
            // All three technology point kinds get the same count, so 10 here gives Power, Control
            // and Brake 10 points each.
            foreach (string key in new[] { "POWERPOINTS", "CONTROLPOINTS", "BRAKEPOINTS" }) PlayerPrefs.SetInt(key, technologyPoints);
            Boot();
            uiControl = new GameObject("UIRoot").AddComponent<UIControl>();
        }

        /// <summary>A screen under the root, hidden until UIControl opens it.</summary>
        private GameObject Screen(string name)
        {
            var go = new GameObject(name);
            // Starting inactive keeps the screen's components from running until the test opens it
            // through UIControl or SpecialEffectControl.SetActive.
            go.SetActive(false);
            go.transform.parent = uiControl.transform;
            return go;
        }

        /// <summary>
        /// Creates a named child object under the parent and returns the component added to it, so
        /// a screen field can be filled with a part that sits inside that screen.
        /// </summary>
        private static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go.AddComponent<T>();
        }

        private static T[] Children<T>(GameObject parent, string name, int count) where T : Component
        {
            // Names are numbered from 1, so ("Grade", 3) gives Grade1, Grade2 and Grade3 in that
            // order, matching array indexes 0 to 2.
            return Enumerable.Range(1, count).Select(i => Child<T>(parent, name + i)).ToArray();
        }

        private static GameObject[] Objects(GameObject parent, string name, int count)
        {
            // Plain GameObject arrays are built as UISprite children and then unwrapped, so each
            // object still carries a sprite.
            return Children<UISprite>(parent, name, count).Select(s => s.gameObject).ToArray();
        }

        /// <summary>
        /// Reads the gold balance through the game's own accessor rather than from PlayerPrefs, so
        /// asserts see what the game counts.
        /// </summary>
        private static int Gold { get { return PlayerPossessData.GetMoneyNum(MoneyType.Gold); } }

        /// <summary>The garage scene's showroom: the car stand, the camera and its two gestures.</summary>
        private void BuildShowroom()
        {
            new GameObject("ShowCar").AddComponent<ShowCarControl>();
            // Tagged as the main camera so the camera scripts can find it by tag. It starts at (0,
            // 2, -8), away from the car.
            var cam = new GameObject("Camera") { tag = TagManage.MainCamera };
            cam.transform.position = new Vector3(0f, 2f, -8f);
            cam.AddComponent<CamLookAtCar>();
            camUICar = cam.AddComponent<CamUICar>();
            var gestures = new GameObject("UICarCamera").AddComponent<UICarCamera>();
            // The two gestures sit on separate objects because the tests check which of them is
            // active, and activating a gesture means activating its object.
            gestures.mainGesture = new GameObject("MainGesture").AddComponent<GestureRecognition>();
            gestures.lookCarGesture = new GameObject("LookCarGesture").AddComponent<GestureRecognition>();
        }

        /// <summary>
        /// Horizontal bearing of the camera around the car, in degrees; height is ignored. For d =
        /// (0, 0, -8) Atan2(0, -8) gives 180, and for d = (8, 0, 0) it gives 90.
        /// </summary>
        private static float Yaw(Transform cam, Transform car)
        {
            Vector3 d = cam.position - car.position;
            return Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
        }

        [Fact]
        public void ShowroomDragTurnsCameraRoundCar()
        {
            Boot();
            BuildShowroom();
            // Car ID 3 is shown as the Hummer prefab, as the name assert confirms.
            GameData.SetPlayerCarID(3);
            Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
            Transform car = Singleton<ShowCarControl>.Instance.currentCom;
            Assert.Equal("CarShow_Hummer(Clone)", car.name);

            // Entering the look view swaps the active gesture from main to look-car, so the drag
            // below reaches the orbit code.
            camUICar.EnterLookCar();
            Assert.True(Singleton<UICarCamera>.Instance.lookCarGesture.gameObject.activeSelf);
            Assert.False(Singleton<UICarCamera>.Instance.mainGesture.gameObject.activeSelf);
            // Sixty frames let the camera settle before the starting bearing is measured.
            Host.Step(60);
            Transform cam = camUICar.transform;
            float before = Yaw(cam, car);

            // The drag starts at x 400 with true for button 0, moves right 20 pixels a frame for
            // ten frames, and ends at x 600 with false, 200 pixels in all.
            Host.SetMouse(new Vector3(400f, 300f, 0f), 0, true);
            Host.Step();
            for (int i = 1; i <= 10; i++)
            {
                Host.SetMouse(new Vector3(400f + 20f * i, 300f, 0f));
                Host.Step();
            }
            Host.SetMouse(new Vector3(600f, 300f, 0f), 0, false);
            // Sixty more frames let any easing after the release finish before the bearing is
            // measured again.
            Host.Step(60);

            // DeltaAngle takes the wrap into account, so 170 to -170 counts as 20 degrees, not
            // 340. The camera must turn more than 45 degrees and end exactly 6 units from the car.
            Assert.True(Mathf.Abs(Mathf.DeltaAngle(before, Yaw(cam, car))) > 45f);
            Assert.Equal(6f, Vector3.Distance(cam.position, car.position), 3);
        }

        [Fact]
        public void MainViewFliesInThenHandsOverToOrbit()
        {
            Boot();
            BuildShowroom();
            GameData.SetPlayerCarID(5);
            Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
            // EnterMain starts the fly-in; after 60 frames CamUICar must have switched itself off
            // and CamLookAtCar taken over, with the main gesture active and the camera 5.5 units
            // from the car.
            camUICar.EnterMain();
            Host.Step(60);

            Assert.False(camUICar.enabled);
            Assert.True(camUICar.GetComponent<CamLookAtCar>().enabled);
            Assert.True(Singleton<UICarCamera>.Instance.mainGesture.gameObject.activeSelf);
            Assert.Equal(5.5f, Vector3.Distance(camUICar.transform.position, Singleton<ShowCarControl>.Instance.currentCom.position), 3);
        }
    
        /// <summary>A culture that writes decimals with a comma, as many devices' locales do.</summary>
        internal static CultureInfo CommaDecimals()
        {
            // InvariantCulture is read-only, so it is cloned before its separators are changed;
            // setting them on the original would throw.
            var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ",";
            // The group separator becomes '.' as well, so a number such as 1.5 can only be written
            // as "1,5", and a later parse that assumes '.' as the decimal point would read it
            // wrongly.
            culture.NumberFormat.NumberGroupSeparator = ".";
            return culture;
        }

        [Fact]
        public void GarageSetUpSavesTheTableGarageDataReads()
        {
            Boot();
            var setUp = new GameObject("GarageSetUp").AddComponent<GarageSetUp>();
            // Every garage row is first copied from the loaded table, so the save rewrites all
            // rows and only row 2 changes; garage 6 must still read "Mountain".
            for (int i = 0; i < GarageManage.GarageCount; i++) setUp.Data_Garages[i] = GarageData.GetGarageData(i + 1);
            setUp.Data_Garages[1] = new GarageStruct { senceName = "Seaport", sceneType = SceneType.Seaport, originPosition = new Vector3(1.5f, 2f, -3.25f), originEulerAngles = new Vector3(0f, 90f, 0f) };

            // The table that GarageData loads sits under the test's output folder; its text is
            // kept so the finally block can put it back.
            string table = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "GarageData.txt");
            string shipped = File.ReadAllText(table);
            // SaveData writes relative to the working directory, so pointing that directory at a
            // fresh temp folder leaves the project's files alone. The written file appears under
            // Assets/Resources/GameData there.
            string work = Directory.CreateTempSubdirectory().FullName;
            string cwd = Environment.CurrentDirectory;
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                Environment.CurrentDirectory = work;
                // Saving under a comma-decimal culture checks that positions such as 1.5 and -3.25
                // come back unchanged after Init reads the saved table.
                CultureInfo.CurrentCulture = CommaDecimals();
                setUp.SaveData();
                // The saved file replaces the shipped table so that GarageData.Init reads exactly
                // what SaveData wrote.
                File.Copy(Path.Combine(work, "Assets", "Resources", "GameData", "GarageData.txt"), table, true);
                GarageData.Init();
            }
            finally
            {
                // The working directory, culture and shipped table are restored even if saving or
                // loading throws, because later tests share all three.
                Environment.CurrentDirectory = cwd;
                CultureInfo.CurrentCulture = culture;
                File.WriteAllText(table, shipped);
            }

            GarageStruct second = GarageData.GetGarageData(2);
            Assert.Equal(SceneType.Seaport, second.sceneType);
            Assert.Equal(new Vector3(1.5f, 2f, -3.25f), second.originPosition);
            Assert.Equal("Mountain", GarageData.GetGarageData(6).senceName);
            // Reloads the restored shipped table so the static garage data no longer holds the
            // Seaport row written above.
            GarageData.Init();
        }
    
        private UICarUpgrade BuildCarUpgrade()
        {
            GameObject screen = Screen("UICarUpgrade");
            var ui = screen.AddComponent<UICarUpgrade>();
            // Each button gets its own named child so a click on it reaches only that handler.
            ui.btnExit = Child<UIButton>(screen, "Exit");
            ui.btnPowerUpgrade = Child<UIButton>(screen, "Power");
            ui.btnControlUpgrade = Child<UIButton>(screen, "Control");
            ui.btnBrakeUpgrade = Child<UIButton>(screen, "Brake");
            ui.other = new GameObject("Other");
            var show = screen.AddComponent<CarUpgradeDataShow>();
            // Arrays of three are in the order Power, Control, Brake, so index 0 is power and
            // index 2 is brake in the asserts.
            show.sprGradeProgress = Children<UISpriteDynamic>(screen, "Grade", 3);
            show.labTechnologyPoint = Children<UILabel>(screen, "TechnologyPoint", 3);
            show.labPrice = Children<UILabel>(screen, "Price", 3);
            show.goldSigns = Objects(screen, "Gold", 3);
            show.carPointSigns = Objects(screen, "CarPoint", 3);
            show.arrowMoves = Children<TweenScale>(screen, "Arrow", 3);
            show.labCarPointNum = Child<UILabel>(screen, "CarPointNum");
            // Registering the screen lets createCarUpgrade find and open it.
            uiControl.uiCarUpgrade = screen;
            return ui;
        }

        [Fact]
        public void UpgradeButtonRaisesGradeAndChargesTheTablePrice()
        {
            BootGarage(2, 5000, 10);
            // Car 2 is marked as bought so the upgrade screen works on an owned car.
            Table_UserCar.RecordPurchaseState(2);
            UICarUpgrade ui = BuildCarUpgrade();
            uiControl.createCarUpgrade();
            Host.Step(10);
            var show = ui.GetComponent<CarUpgradeDataShow>();
            // Before the upgrade the player has 10 power points and the next grade asks for 6 and
            // 4000 gold.
            Assert.Equal("10/6", show.labTechnologyPoint[0].text);
            Assert.Equal("4000", show.labPrice[0].text);

            // One click on the power button raises the power grade to 2, takes 4000 of the 5000
            // gold (leaving 1000) and 6 of the 10 points (leaving 4). The label then shows 4 of
            // the 8 points the next grade needs, and the power arrow tween is switched on.
            UICamera.Click(ui.btnPowerUpgrade.gameObject);
            Assert.Equal(2, Table_UserCar.QueryRow(2).powerGrade);
            Assert.Equal("bcbbbbbb", PlayerPrefs.GetString("Table_UserCar_PowerGrade"));
            Assert.Equal(1000, Gold);
            Assert.Equal(4, PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Power));
            Assert.Equal("4/8", show.labTechnologyPoint[0].text);
            Assert.True(show.arrowMoves[0].enabled);

            // Too few technology points and too little gold for grade 3: nothing changes.
            UICamera.Click(ui.btnPowerUpgrade.gameObject);
            Assert.Equal(2, Table_UserCar.QueryRow(2).powerGrade);
            Assert.Equal(1000, Gold);
        }

        [Fact]
        public void TopGradeIsNotUpgradedOrCharged()
        {
            BootGarage(8, 100000, 100);
            // The brake grade of car 8 is set straight to the top grade, so its price label reads
            // "Max".
            Table_UserCar.RecordTechnologyGrade(TechnologyPointType.Brake, 8, PlayerCarManage.HIGHEST_GRADE);
            UICarUpgrade ui = BuildCarUpgrade();
            uiControl.createCarUpgrade();
            Host.Step(10);
            var show = ui.GetComponent<CarUpgradeDataShow>();
            Assert.Equal("Max", show.labPrice[2].text);

            // With plenty of gold and points, a click at the top grade still changes nothing:
            // grade, gold (100000) and brake points (100) all stay the same.
            UICamera.Click(ui.btnBrakeUpgrade.gameObject);
            Assert.Equal(PlayerCarManage.HIGHEST_GRADE, Table_UserCar.QueryRow(8).brakeGrade);
            Assert.Equal(100000, Gold);
            Assert.Equal(100, PlayerPossessData.GetTechnologyPoints(TechnologyPointType.Brake));
        }
    
        private UILookCar BuildLookCar(out UIColorUnLock unlock, out CarColorSetting paint)
        {
            paint = new GameObject("CarColorSetting").AddComponent<CarColorSetting>();
            // Eight paint materials are indexed by car, and the asserts below read index 2 for car
            // 3. Each scene set has four cubemaps and four main textures, named 1 to 4 so the
            // asserts can tell them apart.
            paint.paintColorMaterials = Enumerable.Range(0, 8).Select(i => new Material((Shader)null)).ToArray();
            paint.cubemap_Scenes = Enumerable.Range(1, 4).Select(i => new Cubemap(64, TextureFormat.ARGB32, false) { name = "Cubemap_" + i }).ToArray();
            paint.dodgeMainTexs = Enumerable.Range(1, 4).Select(i => new Texture2D(4, 4) { name = "MainTex_" + i }).ToArray();

            // The colour template sits outside the grid, so Colors counts only the copies the
            // scroll view makes, not the template itself.
            var template = new GameObject("CarColorSingle").AddComponent<CarColorSingle>();
            template.gameObject.AddComponent<UISprite>();
            template.thisButton = template.gameObject.AddComponent<UIButton>();
            template.obj_Unlock = new GameObject("Lock");
            template.obj_Unlock.transform.parent = template.transform;

            GameObject screen = Screen("UILookCar");
            var ui = screen.AddComponent<UILookCar>();
            ui.btnBack = Child<UIButton>(screen, "Back");
            ui.btnNext = Child<UIButton>(screen, "Next");
            ui.btnLast = Child<UIButton>(screen, "Last");
            var colors = Child<ScrollViewCarColor>(screen, "Colors");
            colors.prefab_CarColorSingle = template;
            // The grid is a child of the colour list, and the colour entries are looked up under
            // it.
            Child<UIGrid>(colors.gameObject, "Grid");
            uiControl.uiLookCar = screen;

            GameObject unlockScreen = Screen("UIColorUnLock");
            unlock = unlockScreen.AddComponent<UIColorUnLock>();
            unlock.btnExit = Child<UIButton>(unlockScreen, "Exit");
            unlock.btnConfirm = Child<UIButton>(unlockScreen, "Confirm");
            unlock.btnRefuse = Child<UIButton>(unlockScreen, "Refuse");
            unlock.other = new GameObject("Other");
            uiControl.uiColorUnlock = unlockScreen;
            return ui;
        }

        private CarColorSingle[] Colors(UILookCar ui)
        {
            // Looks up the colour entries under the grid each time, since the list is filled again
            // whenever the screen opens.
            return ui.GetComponentInChildren<UIGrid>().GetComponentsInChildren<CarColorSingle>();
        }

        [Fact]
        public void PaintUnlocksAColourForGoldAndWritesItToTheCar()
        {
            BootGarage(3, 6000);
            UILookCar ui = BuildLookCar(out UIColorUnLock unlock, out CarColorSetting paint);
            uiControl.createLookCar();
            Host.Step(10);
            // Car 3 offers four colours.
            Assert.Equal(4, Colors(ui).Length);

            // Clicking colour 2 only previews it: car 3's material gets the red paint and the
            // second cubemap, and nothing is charged yet.
            UICamera.Click(Colors(ui)[1].thisButton.gameObject);
            Assert.Equal(new Color(200f, 20f, 20f, 255f) / 255, paint.paintColorMaterials[2].GetColor("_ChangeColor"));
            Assert.Equal("Cubemap_2", paint.paintColorMaterials[2].GetTexture("_CubemapD").name);
            // Leaving with a colour that is not yet bought opens the unlock screen instead of just
            // closing.
            UICamera.Click(ui.btnBack.gameObject);
            Host.Step(10);
            Assert.True(unlock.gameObject.activeSelf);

            // Confirming pays 5000 of the 6000 gold (leaving 1000), saves the colour for the
            // Hummer and for car 3's row, and closes the look screen.
            UICamera.Click(unlock.btnConfirm.gameObject);
            Host.Step(10);
            Assert.Equal(1000, Gold);
            Assert.Equal("11", PlayerPrefs.GetString("Color_Hummer"));
            Assert.Equal("bbcbbbbb", PlayerPrefs.GetString("Table_UserCar_CarPaintColorID"));
            Assert.False(ui.gameObject.activeSelf);

            // Too little gold for the next colour: refused, and leaving puts colour 2 back.
            uiControl.createLookCar();
            Host.Step(10);
            // The fourth colour is previewed in dark grey, but with only 1000 gold left the
            // confirm is refused and the unlock screen stays open.
            UICamera.Click(Colors(ui)[3].thisButton.gameObject);
            Assert.Equal(new Color(30f, 30f, 30f, 255f) / 255, paint.paintColorMaterials[2].GetColor("_ChangeColor"));
            UICamera.Click(ui.btnBack.gameObject);
            Host.Step(10);
            UICamera.Click(unlock.btnConfirm.gameObject);
            Host.Step(10);
            Assert.True(unlock.gameObject.activeSelf);
            Assert.Equal(1000, Gold);
            Assert.Equal("11", PlayerPrefs.GetString("Color_Hummer"));

            // Exiting without paying puts back the saved colour 2, on the car's row and on its
            // material.
            UICamera.Click(unlock.btnExit.gameObject);
            Host.Step(10);
            Assert.Equal(2, Table_UserCar.QueryRow(3).carPaintColorID);
            Assert.Equal(new Color(200f, 20f, 20f, 255f) / 255, paint.paintColorMaterials[2].GetColor("_ChangeColor"));
        }
    
        [Fact]
        public void ChosenGarageIsSavedAndItsSceneLoaded()
        {
            BootGarage(1, 0);
            BuildShowroom();
            GameObject screen = Screen("UIChangeMap");
            var ui = screen.AddComponent<UIChangeMap>();
            ui.btnDriveTraffic = Child<UIButton>(screen, "DriveTraffic");
            ui.btnDriveFree = Child<UIButton>(screen, "DriveFree");
            ui.btnBack = Child<UIButton>(screen, "Back");
            ui.other = new GameObject("Other");
            // The garage appear view needs its points object, and the garage buttons are numbered
            // Garage1 to GarageN in garage order.
            ui.m_garageAppear = Child<GarageAppear>(screen, "Appear");
            ui.m_garageAppear.pointControl = new GameObject("Points");
            var garages = Child<ScrollViewGarage>(screen, "Garages");
            UIButton[] buttons = Children<UIButton>(garages.gameObject, "Garage", GarageManage.GarageCount);
            // The loading scene gets a loading screen with its bar, info and text, so the change
            // to the next scene can run to its end.
            Host.SceneBuilders[SceneLoadingManage.Loading] = () =>
            {
                var loading = new GameObject("UILoading").AddComponent<UILoading>();
                loading.loadingSprite = new GameObject("Bar").AddComponent<UISprite>();
                loading.loadingInfo = new GameObject("Info").AddComponent<UILabel>();
                loading.loadingText = new GameObject("Text").AddComponent<UILabel>();
            };
            // Opening the screen through the game's helper runs the same activation path the game
            // uses.
            SpecialEffectControl.SetActive(screen, true);
            Host.Step(10);

            // The third button chooses garage 3, and the choice is saved at once as
            // CURRENTGARAGEID 3.
            UICamera.Click(buttons[2].gameObject);
            Assert.Equal(3, PlayerPrefs.GetInt("CURRENTGARAGEID"));
            UICamera.Click(ui.btnDriveFree.gameObject);
            // Three hundred frames give the loading scene time to finish and load the garage's
            // scene, Seaport for garage 3.
            Host.Step(300);

            Assert.Equal(SceneAIType.FreeMode, GlobalData.CurrentSceneAIType);
            Assert.Equal("Seaport", Application.loadedLevelName);
            Assert.Equal(SceneType.Seaport, GarageManage.GetCurrentSceneType());
        }
    
        [Fact]
        public void ReflectionCubemapFollowsTheSceneType()
        {
            var garage = new Cubemap(64, TextureFormat.ARGB32, false) { name = "Garage" };
            var city = new Cubemap(64, TextureFormat.ARGB32, false) { name = "City" };
            var car = new Material((Shader)null);
            foreach (SceneType sceneType in new[] { SceneType.Main, SceneType.Seaport })
            {
                // The scene type is set before the setting object is created, so it is already in
                // place when the component runs on the next Step.
                GlobalData.SceneType = sceneType;
                var setting = new GameObject("CubeMapSetting").AddComponent<CubeMapSetting>();
                setting.cudeMapMaterials = new[] { car };
                setting.garageCubemap = garage;
                setting.cityCubemap = city;
                Host.Step();
                // The Main scene type gets the garage cubemap and any other type gets the city
                // one, and both material slots always receive the same texture.
                Assert.Same(sceneType == SceneType.Main ? garage : city, car.GetTexture("_Cubemap"));
                Assert.Same(car.GetTexture("_Cubemap"), car.GetTexture("_CubemapR"));
                // Each setting object is destroyed so the next pass runs only the new one against
                // the shared material.
                UnityEngine.Object.Destroy(setting.gameObject);
            }
            // The scene type is a shared static, so it is set to City afterwards rather than left
            // at Seaport.
            GlobalData.SceneType = SceneType.City;
        }

        [Fact]
        public void ImageFusionBlendsTwoImages()
        {
            var black = new Texture2D(2, 2);
            black.SetPixels(Enumerable.Repeat(Color.black, 4).ToArray());
            var white = new Texture2D(2, 2);
            white.SetPixels(Enumerable.Repeat(Color.white, 4).ToArray());
            var result = new Texture2D(2, 2);
            ImageFusion.Fusion(black, white, ref result, 0.25f);
            // The weight applies to the second image: black 0 blended with white 1 at 0.25 gives 0
            // × 0.75 + 1 × 0.25 = 0.25 in every pixel. The reverse weighting would give 0.75.
            Assert.All(result.GetPixels(), c => Assert.Equal(0.25f, c.r, 4));
        }
    
        private UICarShow BuildCarShow(out UIButton[] cars)
        {
            BuildShowroom();
            // The achievement and shop screens are registered on the root because the car show
            // screen can open them; the shop is opened when gold runs short.
            GameObject achievements = Screen("UIAchievement");
            var uiAchievement = achievements.AddComponent<UIAchievement>();
            uiAchievement.btnBack = Child<UIButton>(achievements, "Back");
            uiAchievement.m_uiCrid = Child<AchievementUIGrid>(achievements, "Grid");
            uiAchievement.achievementSingle = new GameObject("AchievementSingle");
            uiControl.uiAchievement = achievements;

            GameObject shop = Screen("UIShop");
            var uiShop = shop.AddComponent<UIShop>();
            // Every public UIButton field of the shop gets its own child named after the field, so
            // no button the screen reads is left null.
            foreach (var field in typeof(UIShop).GetFields().Where(f => f.FieldType == typeof(UIButton)))
                field.SetValue(uiShop, Child<UIButton>(shop, field.Name));
            uiShop.uiGold = new GameObject("Gold");
            uiShop.uiDiamond = new GameObject("Diamond");
            uiShop.other = new GameObject("Other");
            uiControl.uiShop = shop;

            GameObject newCar = Screen("UIGetNewCar");
            var getNewCar = newCar.AddComponent<UIGetNewCar>();
            getNewCar.btnConfirm = Child<UIButton>(newCar, "Confirm");
            getNewCar.labCarName = Child<UILabel>(newCar, "CarName");

            GameObject screen = Screen("UICarShow");
            var ui = screen.AddComponent<UICarShow>();
            foreach (var field in typeof(UICarShow).GetFields().Where(f => f.FieldType == typeof(UIButton)))
                field.SetValue(ui, Child<UIButton>(screen, field.Name));
            // The new-car popup is not registered on the root; the car show screen reaches it only
            // through this field.
            ui.m_uiGetNewCar = getNewCar;
            var data = ui.carDataShow = Child<CarDataShow>(screen, "CarData");
            data.sprPowerProgress = Child<UISpriteDynamic>(screen, "Power");
            data.sprControlProgress = Child<UISpriteDynamic>(screen, "Control");
            data.sprBrakeProgress = Child<UISpriteDynamic>(screen, "Brake");
            data.labPurchaseGoldNum = Child<UILabel>(screen, "GoldNum");
            data.labPurchaseCarPointNum = Child<UILabel>(screen, "CarPointNum");
            data.labCarPointNum = Child<UILabel>(screen, "HasCarPoint");
            data.spr_MoneyType = Child<UISprite>(screen, "MoneyType");
            // Shown objects 1 to 4 stand for the gold price, the car-point price, the upgrade part
            // and the car-point part, and the asserts check which of them are active.
            GameObject[] shown = Objects(screen, "Shown", 4);
            data.purchaseGold = shown[0];
            data.purchaseCarPoint = shown[1];
            data.upgrade = shown[2];
            data.carPoint = shown[3];

            var scroll = Child<ScrollViewShowCar>(screen, "Cars");
            scroll.gameObject.AddComponent<UIPanel>();
            scroll.gameObject.AddComponent<UIScrollView>();
            scroll.tran_StartPosition = new GameObject("Start").transform;
            GameObject grid = Child<UIGrid>(scroll.gameObject, "Grid").gameObject;
            // One button per car, each with a sprite and a child named "luck" that the browse test
            // finds by name and expects active for a car not yet owned.
            cars = Children<UIButton>(grid, "Car", GameData.MAX_CAR_COUNT);
            foreach (UIButton car in cars)
            {
                car.gameObject.AddComponent<UISprite>();
                Child<UISprite>(car.gameObject, "luck");
            }
            // The lock display sits on the grid so it covers the car buttons under it.
            ui.carLockShow = grid.AddComponent<CarLockShow>();

            var box = Child<UICarShowTreasureBox>(screen, "TreasureBox");
            box.btnTreasureBox = Child<UIButton>(box.gameObject, "Open");
            box.labTrasureBoxNum = Child<UILabel>(box.gameObject, "Num");
            box.labTime = Child<UILabel>(box.gameObject, "Time");
            box.timefloor = new GameObject("TimeFloor");
            // The treasure box keeps a link back to the car show screen, and the achievement part
            // needs its sign object.
            box.m_uiCarShow = ui;
            Child<UICarShowAchievement>(screen, "Achievement").sign = new GameObject("Sign");
            uiControl.uiCarShow = screen;
            return ui;
        }

        [Fact]
        public void BrowsingTheCarsChoosesThePlayerCar()
        {
            BootGarage(1, 0);
            UICarShow ui = BuildCarShow(out UIButton[] cars);
            uiControl.createCarShow();
            Host.Step(10);
            // Car 1 is owned, so Start is enabled, the upgrade part is shown, and the first car
            // button has the selected sprite.
            Assert.True(ui.btnStart.isEnabled);
            Assert.True(ui.carDataShow.upgrade.activeSelf);
            Assert.Equal("Car_selected", cars[0].normalSprite);

            // Browsing wraps round: Last from car 1 goes to car 8, and Next from car 8 goes back
            // to car 1.
            UICamera.Click(ui.btnLast.gameObject);
            Assert.Equal(8, GameData.GetPlayerCarID());
            UICamera.Click(ui.btnNext.gameObject);
            Assert.Equal(1, GameData.GetPlayerCarID());
            // Clicking the second car's button selects car 2, saves it as the player car and shows
            // the RollsRoyce. The highlight moves to that button, and Start is disabled because
            // car 2 is not owned.
            UICamera.Click(cars[1].gameObject);
            Host.Step(10);

            Assert.Equal(2, PlayerPrefs.GetInt("PLAYERCARID"));
            Assert.Equal("CarShow_RollsRoyce(Clone)", Singleton<ShowCarControl>.Instance.currentCom.name);
            Assert.Equal("Car_bg", cars[0].normalSprite);
            Assert.Equal("Car_selected", cars[1].normalSprite);
            Assert.False(ui.btnStart.isEnabled);
            Assert.True(ui.carDataShow.purchaseGold.activeSelf);
            // Car 2 costs 20000 gold or 10 rating points, and the player has none of those points.
            Assert.Equal("20000", ui.carDataShow.labPurchaseGoldNum.text);
            Assert.Equal("0/10", ui.carDataShow.labPurchaseCarPointNum.text);
            Assert.True(cars[1].transform.Find("luck").gameObject.activeSelf);
        }

        [Fact]
        public void BuyingACarWithGoldDiamondsAndRatingPoints()
        {
            // Car 3's rating points are saved before boot, so the purchase with points below finds
            // 15 points.
            PlayerPrefs.SetInt("CARTYPEPOINTS3", 15);
            BootGarage(2, 25000);
            PlayerPossessData.AddMoneyNum(MoneyType.Diamond, 500);
            UICarShow ui = BuildCarShow(out UIButton[] cars);
            uiControl.createCarShow();
            Host.Step(10);

            // Buying car 2 takes 20000 of the 25000 gold (leaving 5000), saves the purchase state
            // and shows the new-car popup with the car's name. The confirm button closes the
            // popup.
            UICamera.Click(ui.btnPurchaseGold.gameObject);
            Host.Step(10);
            Assert.Equal(5000, Gold);
            Assert.Equal("bbaaaaaa", PlayerPrefs.GetString("Table_UserCar_PurchaseState"));
            Assert.True(ui.m_uiGetNewCar.gameObject.activeSelf);
            Assert.Equal("RollsRoyce", ui.m_uiGetNewCar.labCarName.text);
            Assert.True(ui.btnStart.isEnabled);
            UICamera.Click(ui.m_uiGetNewCar.btnConfirm.gameObject);
            Host.Step(10);
            Assert.False(ui.m_uiGetNewCar.gameObject.activeSelf);

            // Car 3 costs 40000 gold: refused, and the shop is asked for gold.
            UICamera.Click(ui.btnNext.gameObject);
            // At 40000 gold car 3 is out of reach with 5000, so nothing is bought and the shop's
            // money type is set to gold.
            UICamera.Click(ui.btnPurchaseGold.gameObject);
            Assert.Equal(5000, Gold);
            Assert.Equal(0, Table_UserCar.QueryRow(3).purchaseState);
            Assert.Equal(MoneyType.Gold, UIShop.moneyType);

            // Buying with rating points succeeds, and car 3's points drop from 15 to 0.
            UICamera.Click(ui.btnPurchaseCarPoint.gameObject);
            Assert.Equal(1, Table_UserCar.QueryRow(3).purchaseState);
            Assert.Equal(0, PlayerPossessData.GetCarTypePoints(3));

            UICamera.Click(ui.btnNext.gameObject);
            // For car 4 the same purchase button spends diamonds: 500 goes down to 200, so this
            // car costs 300 diamonds.
            UICamera.Click(ui.btnPurchaseGold.gameObject);
            Assert.Equal(200, PlayerPossessData.GetMoneyNum(MoneyType.Diamond));
            Assert.Equal("bbbbaaaa", PlayerPrefs.GetString("Table_UserCar_PurchaseState"));
        }
    }
}
