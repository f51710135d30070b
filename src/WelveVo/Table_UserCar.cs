/*
 * Keeps each player car's grades, selected paint and purchase flag in local preferences, with one
 * preference string per column and one character per car. LoadData builds Data_UserCar from those
 * strings and fills missing columns with defaults. The Record methods and ModifyRow change a row
 * by one-based car ID and then call SaveData, which rewrites all six strings from the list. Values
 * are stored as letters offset from 'a', so 'b' means 1.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_UserCar
    {
        /// <summary>
        /// One row per car, in car-ID order. LoadData appends, so it must run once per session or
        /// rows repeat.
        /// </summary>
        public static List<UserCarStruct> Data_UserCar = new List<UserCarStruct>();

        /// <summary>
        /// Preference keys, one per column, in the same order that LoadData and SaveData read and
        /// write the row fields.
        /// </summary>
        private static string[] columnKey = {
                                "Table_UserCar_SystemGrade",
                                "Table_UserCar_PowerGrade",
                                "Table_UserCar_ControlGrade",
                                "Table_UserCar_BrakeGrade",
                                "Table_UserCar_CarPaintColorID",
                                "Table_UserCar_PurchaseState",
                                };
        /// <summary>
        /// Default letter per column when its key is absent: 'b' (1) for the grades and paint, 'a'
        /// (0) for the purchase state.
        /// </summary>
        private static char[] columnValue = { 'b', 'b', 'b', 'b', 'b', 'a' };
        /// <summary>
        /// Must equal the length of columnKey and columnValue.
        /// </summary>
        private static int MAX_COLUMN_COUNT = 6;

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name='rowIndex'>
        /// 行索引
        /// </param>
        public static UserCarStruct QueryRow(int rowIndex)
        {
            if (rowIndex <= 0 || rowIndex > Data_UserCar.Count)
            {
                return null;
            }
            return Data_UserCar[rowIndex - 1];
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<UserCarStruct> QueryRowAll()
        {
            return Data_UserCar;
        }

        /// <summary>
        /// 修改表的某行
        /// </summary>
        public static bool ModifyRow(int rowIndex, UserCarStruct modifyUserCarData)
        {
            if (rowIndex <= 0 || rowIndex > Data_UserCar.Count)
            {
                return false;
            }
            Data_UserCar[rowIndex - 1] = modifyUserCarData;
            // Saving right after the swap keeps the preferences in step with the list.
            SaveData();
            return true;
        }

        /// <summary>
        /// 记录车辆是否已经购买
        /// </summary>
        /// <param name="carID">车辆ID</param>
        /// <param name="state">车辆状态</param>
        public static void RecordPurchaseState(int carID, bool state = true)
        {
            // A false state returns without any change, so this call can only mark a car as bought
            // and never clear it.
            if (carID <= 0 || carID > Data_UserCar.Count || state == false)
            {
                return;
            }
            Data_UserCar[carID - 1].purchaseState = 1;
            SaveData();
        }

        /// <summary>
        /// 记录总体等级
        /// </summary>
        public static void RecordSystemGrade(int carID, int systemGrade)
        {
            if (carID <= 0 || carID > Data_UserCar.Count)
            {
                return;
            }
            Data_UserCar[carID - 1].systemGrade = systemGrade;
            SaveData();
        }

        /// <summary>
        /// 记录汽车各个部件的等级
        /// </summary>
        /// <param name="carID">汽车ID</param>
        /// <param name="grade">对应汽车部件的等级</param>
        public static void RecordTechnologyGrade(TechnologyPointType technologyPointType, int carID, int grade)
        {
            if (carID <= 0 || carID > Data_UserCar.Count)
            {
                return;
            }
            // Other TechnologyPointType values change no field, but the data is still saved.
            switch (technologyPointType)
            {
                case TechnologyPointType.Power:
                    Data_UserCar[carID - 1].powerGrade = grade;
                    break;
                case TechnologyPointType.Control:
                    Data_UserCar[carID - 1].controlGrade = grade;
                    break;
                case TechnologyPointType.Brake:
                    Data_UserCar[carID - 1].brakeGrade = grade;
                    break;
            }
            SaveData();
        }

        /// <summary>
        /// 记录当前未解锁的车漆颜色和已经选中的车漆的颜色ID
        /// </summary>
        /// <param name="carPaintColorID">车辆的车漆颜色ID</param>
        public static void RecordPaintColorID(int carID, int carPaintColorID, bool isSave = false)
        {
            if (carID <= 0 || carID > Data_UserCar.Count)
            {
                return;
            }
            Data_UserCar[carID - 1].carPaintColorID = carPaintColorID;
            // Without isSave, the change lives only in memory until another call runs SaveData.
            if (isSave)
            {
                SaveData();
            }
        }

        /// <summary>
        /// PlayerPrefs 方式读取数据
        /// </summary>
        public static void LoadData()
        {
            string[] getValue = new string[MAX_COLUMN_COUNT];
            for (int columnIndex = 0; columnIndex < MAX_COLUMN_COUNT; columnIndex++)
            {
                getValue[columnIndex] = string.Empty;
                if (PlayerPrefs.HasKey(columnKey[columnIndex]))
                {
                    getValue[columnIndex] = PlayerPrefs.GetString(columnKey[columnIndex]);
                }
                else
                {
                    // The purchase column is seeded with one 'b' before padding with 'a', so car 1
                    // starts bought and the rest start unbought, e.g. "baaaaaaa" for eight cars.
                    if (columnKey[columnIndex].Equals("Table_UserCar_PurchaseState"))
                    {
                        getValue[columnIndex] = "b";
                    }
                    // Pads with the column's default letter to one character per car, e.g. a grade
                    // column becomes "bbbb" for four cars.
                    while (getValue[columnIndex].Length < GameData.MAX_CAR_COUNT)
                    {
                        getValue[columnIndex] += columnValue[columnIndex];
                    }
                }
            }
            // Each stored string must have at least MAX_CAR_COUNT characters, because character
            // rowIndex is read from every column.
            for (int rowIndex = 0; rowIndex < GameData.MAX_CAR_COUNT; rowIndex++)
            {
                UserCarStruct rowObj = new UserCarStruct();
                rowObj.carID = rowIndex + 1;
                rowObj.systemGrade = CharToInt(getValue[0][rowIndex]);
                rowObj.powerGrade = CharToInt(getValue[1][rowIndex]);
                rowObj.controlGrade = CharToInt(getValue[2][rowIndex]);
                rowObj.brakeGrade = CharToInt(getValue[3][rowIndex]);
                rowObj.carPaintColorID = CharToInt(getValue[4][rowIndex]);
                rowObj.purchaseState = CharToInt(getValue[5][rowIndex]);

                Data_UserCar.Add(rowObj);
            }
        }

        /// <summary>
        /// Decodes a stored letter to its number: 'a' gives 0, 'b' gives 1 and 'e' gives 4.
        /// </summary>
        private static int CharToInt(char ch = 'a')
        {
            return ch - 'a';
        }

        /// <summary>
        /// Inverse of CharToInt, e.g. 3 gives 'd'. LoadData and SaveData depend on the two staying
        /// matched.
        /// </summary>
        private static char IntToChar(int value = 0)
        {
            return (char)('a' + value);
        }

        /// <summary>
        /// Rebuilds every column from the whole list and overwrites all six keys, so each save
        /// writes every car, not only the changed one.
        /// </summary>
        public static void SaveData()
        {
            string[] getValue = new string[MAX_COLUMN_COUNT];
            for (int columnIndex = 0; columnIndex < MAX_COLUMN_COUNT; columnIndex++)
            {
                getValue[columnIndex] = string.Empty;
            }
            // Each column string grows by one letter per row in list order, so character i always
            // belongs to car i+1.
            for (int rowIndex = 0; rowIndex < Data_UserCar.Count; rowIndex++)
            {
                getValue[0] += IntToChar(Data_UserCar[rowIndex].systemGrade);
                getValue[1] += IntToChar(Data_UserCar[rowIndex].powerGrade);
                getValue[2] += IntToChar(Data_UserCar[rowIndex].controlGrade);
                getValue[3] += IntToChar(Data_UserCar[rowIndex].brakeGrade);
                getValue[4] += IntToChar(Data_UserCar[rowIndex].carPaintColorID);
                getValue[5] += IntToChar(Data_UserCar[rowIndex].purchaseState);
            }
            for (int columnIndex = 0; columnIndex < MAX_COLUMN_COUNT; columnIndex++)
            {
                PlayerPrefs.SetString(columnKey[columnIndex], getValue[columnIndex]);
            }
        }
    }
}
