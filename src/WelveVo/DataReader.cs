/*
 * Turns a bundled text table into a list of rows. The first line names the row type's public
 * fields, one per comma-separated column; each further non-empty line is one row. Numbers are
 * read in the invariant culture, and an enum column takes either a member's name or its number.
 * A missing asset gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace WelveVo
{
    public static class DataReader
    {
        /// <summary>
        /// 加载配置表
        /// </summary>
        public static List<T> LoadTable<T>(string path) where T : new()
        {
            List<T> rows = new List<T>();
            TextAsset asset = Resources.Load(path) as TextAsset;
            if (null == asset)
            {
                Debug.LogError("DataReader: no table at " + path);
                return rows;
            }
            string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
            Resources.UnloadAsset(asset);

            string[] header = lines[0].Split(',');
            FieldInfo[] fields = new FieldInfo[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                fields[i] = typeof(T).GetField(header[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
                if (null == fields[i])
                {
                    Debug.LogError("DataReader: " + path + " has unknown column " + header[i]);
                }
            }

            for (int line = 1; line < lines.Length; line++)
            {
                if (lines[line].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[line].Split(',');
                T row = new T();
                for (int i = 0; i < fields.Length && i < cells.Length; i++)
                {
                    if (null != fields[i])
                    {
                        fields[i].SetValue(row, ParseCell(fields[i].FieldType, cells[i].Trim()));
                    }
                }
                rows.Add(row);
            }
            return rows;
        }

        private static object ParseCell(Type type, string cell)
        {
            if (type.IsEnum)
            {
                return Enum.Parse(type, cell, true);
            }
            if (type == typeof(string))
            {
                return cell;
            }
            return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
        }
    }
}
