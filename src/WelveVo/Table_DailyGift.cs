/*
 * Lookups over the daily-gift rows that DataManager.Init loads into Data_DailyGift.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_DailyGift
    {

        public static List<DailyGiftStruct> Data_DailyGift;
        public static string filePath = "GameData/DailyGiftData";

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name='rowIndex'>
        /// 行索引
        /// </param>
        public static DailyGiftStruct QueryRow(int rowIndex)
        {
            // One-based index; an out-of-range index gives null. If the list was never loaded,
            // reading Count on null throws here.
            if (rowIndex <= 0 || rowIndex > Data_DailyGift.Count)
            {
                return null;
            }
            return Data_DailyGift[rowIndex - 1];
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<DailyGiftStruct> QueryRowAll()
        {
            return Data_DailyGift;
        }
    }
}
