/*
 * Price lookups over Data_Car, which holds a block of MAX_GRADE_COUNT rows per car, in car order.
 * Purchase prices come from the first row of a car's block, and upgrade prices come from the row
 * for the current grade.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_Car
    {
        public static List<CarStruct> Data_Car;
        /// <summary>
        /// Rows per car block. Every index below assumes each car has exactly this many rows.
        /// </summary>
        private static int MAX_GRADE_COUNT = 10;

        public static string filePath = "GameData/CarData";

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name='rowIndex'>
        /// 行索引
        /// </param>
        public static CarStruct QueryRow(int rowIndex)
        {
            if (rowIndex <= 0 || rowIndex > Data_Car.Count)
            {
                return null;
            }
            return Data_Car[rowIndex - 1];
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<CarStruct> QueryRowAll()
        {
            return Data_Car;
        }

        /// <summary>
        /// 查询购买价格的货币类型
        /// </summary>
        public static MoneyType PurchasePriceMoneyType(int natureID)
        {
            // Reads the first row of the car's block, e.g. natureID 3 reads index (3-1)*10 = 20.
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT].moneyType;
        }

        /// <summary>
        /// 查询购买价格金额
        /// </summary>
        public static int PurchasePriceMoneyNum(int natureID)
        {
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT].upgradeGoldNum;
        }

        /// <summary>
        /// 查询购买价格宝石数量
        /// </summary>
        public static int PurchasePriceCarPoint(int natureID)
        {
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT].upgradeCarPoint;
        }

        /// <summary>
        /// 查询技术点的价格
        /// </summary>
        /// <param name="gradeID">当前等级</param>
        public static int UpgradePriceTechnologyPoint(int natureID, int gradeID)
        {
            // The grade is one-based within the block, e.g. natureID 2 with grade 4 reads index
            // 10+3 = 13. Unlike QueryRow, out-of-range values are not turned into null; the list
            // indexer throws.
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT + gradeID - 1].upgradeTechnologyPoint;
        }

        /// <summary>
        /// 查询金钱的价格
        /// </summary>
        public static int UpgradePriceGoldNum(int natureID, int gradeID)
        {
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT + gradeID - 1].upgradeGoldNum;
        }

        /// <summary>
        /// 查询宝石的价格
        /// </summary>
        public static int UpgradePriceCarPoint(int natureID, int gradeID)
        {
            return Data_Car[(natureID - 1) * MAX_GRADE_COUNT + gradeID - 1].upgradeCarPoint;
        }
    }
}
