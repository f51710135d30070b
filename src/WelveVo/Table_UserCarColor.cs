/*
 * Tracks which paint colours each car has unlocked, using one preference string per car under the
 * key "Color_" plus the car name. Each character stands for one colour, '1' for unlocked and '0'
 * for locked. Car IDs are mapped to names through PlayerCarManage.CAR_NAME. A missing key reads as
 * "1", so colour 1 counts as unlocked by default.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_UserCarColor
    {
        /// <summary>
        /// 获取车漆颜色的解锁状态
        /// </summary>
        /// <param name="carID">车辆ID</param>
        /// <param name="printColorID">车漆颜色ID</param>
        public static bool GetCarColorUnlockState(int carID, int printColorID)
        {
            return GetCarColorUnlockState(PlayerCarManage.CAR_NAME[carID - 1], printColorID);
        }

        /// <summary>
        /// 获取车漆颜色的解锁状态
        /// </summary>
        /// <param name="carName">车辆name</param>
        /// <param name="printColorID">车漆颜色ID</param>
        public static bool GetCarColorUnlockState(string carName, int printColorID)
        {
            string value = PlayerPrefs.GetString("Color_" + carName, "1");
            // Colours past the stored length read as locked, e.g. with "10" stored, colour 3
            // returns false.
            if (value.Length < printColorID)    // 未记录该车漆颜色,视为未解锁
            {
                return false;
            }
            else // 如果有数据,对相应车辆的车漆颜色的解锁状态进行赋值(1:解锁,0:未解锁)
            {
                // Only '0' means locked; any other character counts as unlocked.
                if (value[printColorID - 1] == '0')
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 记录车漆颜色是否已经解锁
        /// </summary>
        /// <param name="carID">汽车的ID</param>
        /// <param name="printColorID">车漆颜色ID</param>
        public static void RecordCarColorUnlockState(int carID, int printColorID)
        {
            RecordCarColorUnlockState(PlayerCarManage.CAR_NAME[carID - 1], printColorID);
        }

        /// <summary>
        /// 记录车漆颜色是否已经解锁
        /// </summary>
        /// <param name="carName">汽车的name</param>
        /// <param name="printColorID">车漆颜色ID</param>
        public static void RecordCarColorUnlockState(string carName, int printColorID)
        {
            string value = PlayerPrefs.GetString("Color_" + carName, "1");
            // Pads with '0' so that earlier unrecorded colours stay locked. For example, unlocking
            // colour 4 on "1" gives "1000" before the swap and "1001" after it.
            while (value.Length < printColorID)    // 补齐未记录的车漆颜色(未解锁)
            {
                value = value + "0";
            }
            // 将对应的车漆颜色变为已解锁状态
            value = value.Remove(printColorID - 1, 1);
            value = value.Insert(printColorID - 1, "1");
            PlayerPrefs.SetString("Color_" + carName, value);
        }
    }
}
