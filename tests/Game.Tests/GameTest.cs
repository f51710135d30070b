// Base of the tests: clears the engine stand-in's objects and saved preferences, and lets the game
// boot again as it does at launch, through an object carrying GameDataSetting.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class GameTest
    {
        protected GameTest()
        {
            Host.Reset();
            AndroidActivity.Clock = () => 1_800_000_000L;
        }

        /// <summary>
        /// Boots the game data as the launch scene does. The tables' loaders add to their lists,
        /// which a launch fills once, so those lists are emptied first.
        /// </summary>
        protected static GameObject Boot()
        {
            GameDataSetting.ISGameDataSetting = false;
            WelveVo.Table_UserCar.Data_UserCar.Clear();
            AchievementData.Data_Achievements.Clear();
            FlashSaleData.firstFlashSale.Clear(); FlashSaleData.secondFlashSale.Clear(); FlashSaleData.thirdFlashSale.Clear();
            ((IDictionary)typeof(WelveVo.Table_CarColor).GetField("map_CarColor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            var launch = new GameObject("GameDataSetting");
            launch.AddComponent<GameDataSetting>();
            return launch;
        }

        /// <summary>Runs an action and returns what the game printed meanwhile.</summary>
        protected static string Printed(Action action)
        {
            TextWriter before = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try { action(); }
            finally { Console.SetOut(before); }
            return text.ToString();
        }
    }
}
