/*
 * Read-only access to the achievement rows held in Data_Achievement, addressed by one-based index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_Achievement
    {

        public static List<AchievementStruct> Data_Achievement;
        public static string filePath = "GameData/AchievementData";

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name='rowIndex'>
        /// 行索引
        /// </param>
        public static AchievementStruct QueryRow(int rowIndex)
        {
            // An unassigned list gives null instead of an exception.
            if (Data_Achievement == null)
            {
                return null;
            }
            // Index 0, negatives and values above Count return null. Index 1 maps to element 0.
            if (rowIndex <= 0 || rowIndex > Data_Achievement.Count)
            {
                return null;
            }
            return Data_Achievement[rowIndex - 1];
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<AchievementStruct> QueryRowAll()
        {
            return Data_Achievement;
        }
    }
}
