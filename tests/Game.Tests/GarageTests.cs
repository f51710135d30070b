// Garage: the showroom car and cameras, browsing, buying, upgrading and painting cars, and
// choosing a garage, through the screens' buttons down to the saved state.
using System;
using System.IO;
using UnityEngine;
using WelveVo;
using Xunit;

namespace Game.Tests
{
    public class GarageTests : GameTest
    {
        private CamUICar camUICar;

        /// <summary>The garage scene's showroom: the car stand, the camera and its two gestures.</summary>
        private void BuildShowroom()
        {
            new GameObject("ShowCar").AddComponent<ShowCarControl>();
            var cam = new GameObject("Camera") { tag = TagManage.MainCamera };
            cam.transform.position = new Vector3(0f, 2f, -8f);
            cam.AddComponent<CamLookAtCar>();
            camUICar = cam.AddComponent<CamUICar>();
            var gestures = new GameObject("UICarCamera").AddComponent<UICarCamera>();
            gestures.mainGesture = new GameObject("MainGesture").AddComponent<GestureRecognition>();
            gestures.lookCarGesture = new GameObject("LookCarGesture").AddComponent<GestureRecognition>();
        }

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
            GameData.SetPlayerCarID(3);
            Singleton<ShowCarControl>.Instance.ShowCurrentPlayerCar();
            Transform car = Singleton<ShowCarControl>.Instance.currentCom;
            Assert.Equal("CarShow_Hummer(Clone)", car.name);

            camUICar.EnterLookCar();
            Assert.True(Singleton<UICarCamera>.Instance.lookCarGesture.gameObject.activeSelf);
            Assert.False(Singleton<UICarCamera>.Instance.mainGesture.gameObject.activeSelf);
            Host.Step(60);
            Transform cam = camUICar.transform;
            float before = Yaw(cam, car);

            Host.SetMouse(new Vector3(400f, 300f, 0f), 0, true);
            Host.Step();
            for (int i = 1; i <= 10; i++)
            {
                Host.SetMouse(new Vector3(400f + 20f * i, 300f, 0f));
                Host.Step();
            }
            Host.SetMouse(new Vector3(600f, 300f, 0f), 0, false);
            Host.Step(60);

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
            camUICar.EnterMain();
            Host.Step(60);

            Assert.False(camUICar.enabled);
            Assert.True(camUICar.GetComponent<CamLookAtCar>().enabled);
            Assert.True(Singleton<UICarCamera>.Instance.mainGesture.gameObject.activeSelf);
            Assert.Equal(5.5f, Vector3.Distance(camUICar.transform.position, Singleton<ShowCarControl>.Instance.currentCom.position), 3);
        }
    
        [Fact]
        public void GarageSetUpSavesTheTableGarageDataReads()
        {
            Boot();
            var setUp = new GameObject("GarageSetUp").AddComponent<GarageSetUp>();
            for (int i = 0; i < GarageManage.GarageCount; i++) setUp.Data_Garages[i] = GarageData.GetGarageData(i + 1);
            setUp.Data_Garages[1] = new GarageStruct { senceName = "Seaport", sceneType = SceneType.Seaport, originPosition = new Vector3(1.5f, 2f, -3.25f), originEulerAngles = new Vector3(0f, 90f, 0f) };

            string table = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "GarageData.txt");
            string shipped = File.ReadAllText(table);
            string work = Directory.CreateTempSubdirectory().FullName;
            string cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = work;
                setUp.SaveData();
                File.Copy(Path.Combine(work, "Assets", "Resources", "GameData", "GarageData.txt"), table, true);
                GarageData.Init();
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                File.WriteAllText(table, shipped);
            }

            GarageStruct second = GarageData.GetGarageData(2);
            Assert.Equal(SceneType.Seaport, second.sceneType);
            Assert.Equal(new Vector3(1.5f, 2f, -3.25f), second.originPosition);
            Assert.Equal("Mountain", GarageData.GetGarageData(6).senceName);
            GarageData.Init();
        }
    }
}
