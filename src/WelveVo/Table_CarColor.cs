/*
 * Holds one paint table per car model. Each table is loaded through DataReader from its own text
 * asset and registered in map_CarColor under a fixed car name. Queries go either by name or by a
 * one-based car ID mapped through PlayerCarManage.CAR_NAME. They return a one-based row or a whole
 * list, and null for an unknown name or an out-of-range row.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WelveVo
{
    public static class Table_CarColor
    {
        /// <summary>
        /// Per-model lists. After LoadData, queries reach them only through map_CarColor.
        /// </summary>
        private static List<CarColorStruct> Data_ColorLykan;
        private static List<CarColorStruct> Data_ColorRollsRoyce;
        private static List<CarColorStruct> Data_ColorHummer;
        private static List<CarColorStruct> Data_ColorDodge;
        private static List<CarColorStruct> Data_ColorGMC;
        private static List<CarColorStruct> Data_ColorLamborghini;
        private static List<CarColorStruct> Data_ColorBentley;
        private static List<CarColorStruct> Data_ColorPorsche;

        private static string filePathCarLykan = "GameData/Color_Lykan";
        private static string filePathCarRollsRoyce = "GameData/Color_RollsRoyce";
        private static string filePathCarHummer = "GameData/Color_Hummer";
        private static string filePathCarDodge = "GameData/Color_Dodge";
        private static string filePathCarGMC = "GameData/Color_GMC";
        private static string filePathCarLamborghini = "GameData/Color_Lamborghini";
        private static string filePathCarBentley = "GameData/Color_Bentley";
        private static string filePathCarPorsche = "GameData/Color_Porsche";

        /// <summary>
        /// Must run only once, because Dictionary.Add throws ArgumentException when a key already
        /// exists.
        /// </summary>
        public static void LoadData()
        {
            Data_ColorLykan = DataReader.LoadTable<CarColorStruct>(filePathCarLykan);
            Data_ColorRollsRoyce = DataReader.LoadTable<CarColorStruct>(filePathCarRollsRoyce);
            Data_ColorHummer = DataReader.LoadTable<CarColorStruct>(filePathCarHummer);
            Data_ColorDodge = DataReader.LoadTable<CarColorStruct>(filePathCarDodge);
            Data_ColorGMC = DataReader.LoadTable<CarColorStruct>(filePathCarGMC);
            Data_ColorLamborghini = DataReader.LoadTable<CarColorStruct>(filePathCarLamborghini);
            Data_ColorBentley = DataReader.LoadTable<CarColorStruct>(filePathCarBentley);
            Data_ColorPorsche = DataReader.LoadTable<CarColorStruct>(filePathCarPorsche);
            // These keys must match the strings in PlayerCarManage.CAR_NAME, or ID-based lookups
            // find no table.
            map_CarColor.Add("Lykan", Data_ColorLykan);
            map_CarColor.Add("RollsRoyce", Data_ColorRollsRoyce);
            map_CarColor.Add("Hummer", Data_ColorHummer);
            map_CarColor.Add("Dodge", Data_ColorDodge);
            map_CarColor.Add("GMC", Data_ColorGMC);
            map_CarColor.Add("Lamborghini", Data_ColorLamborghini);
            map_CarColor.Add("Bentley", Data_ColorBentley);
            map_CarColor.Add("Porsche", Data_ColorPorsche);
        }

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name="rowIndex">行索引</param>
        /// <param name="carID">车的ID</param>
        public static CarColorStruct QueryRow(int carID, int rowIndex)
        {
            // The car ID is one-based, so ID 1 reads CAR_NAME[0].
            return QueryRow(PlayerCarManage.CAR_NAME[carID - 1], rowIndex);
        }

        /// <summary>
        /// Maps a model name to its paint list. It is filled only by LoadData, so every query
        /// returns null before that runs.
        /// </summary>
        private static Dictionary<string, List<CarColorStruct>> map_CarColor
                = new Dictionary<string, List<CarColorStruct>>();

        /// <summary>
        /// 查询表 (根据指定的行索引查找)
        /// </summary>
        /// <param name="carName">车的name</param>
        /// <param name="rowIndex">行索引</param>
        public static CarColorStruct QueryRow(string carName, int rowIndex)
        {
            // An unknown name gives null rather than throwing.
            if (map_CarColor.ContainsKey(carName))
            {
                List<CarColorStruct> data_CarColor = map_CarColor[carName];
                // The row index is one-based, e.g. 1 returns element 0. Zero, negatives and values
                // past Count give null.
                if (rowIndex <= 0 || rowIndex > data_CarColor.Count)
                {
                    return null;
                }
                return data_CarColor[rowIndex - 1];
            }
            return null;
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<CarColorStruct> QueryRowAll(int carID)
        {
            return QueryRowAll(PlayerCarManage.CAR_NAME[carID - 1]);
        }

        /// <summary>
        /// 查询表 (全部查找)
        /// </summary>
        public static List<CarColorStruct> QueryRowAll(string carName)
        {
            // Returns the stored list itself, so any change a caller makes alters the shared
            // table.
            if (map_CarColor.ContainsKey(carName))
            {
                return map_CarColor[carName];
            }
            return null;
        }
    }
}
