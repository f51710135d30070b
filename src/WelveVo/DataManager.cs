/*
 * Loads every static table at startup: car and daily-gift rows through DataReader, then paint,
 * user-car, treasure-box, achievement and garage data. Call Init only once, because the paint and
 * user-car loaders add to their collections on each call.
 */
using UnityEngine;

namespace WelveVo
{
    /// <summary>
    /// 数据模块总入口，加载所有配置表和用户数据
    /// </summary>
    public static class DataManager
    {
        public static void Init()
        {
            Table_Car.Data_Car = DataReader.LoadTable<CarStruct>(Table_Car.filePath);
            Table_DailyGift.Data_DailyGift = DataReader.LoadTable<DailyGiftStruct>(Table_DailyGift.filePath);
            Table_CarColor.LoadData();
            Table_UserCar.LoadData();
            TreasureBoxPointsData.Init();
            AchievementData.Init();
            GarageData.Init();
        }
    }
}
