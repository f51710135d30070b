/*
 * One-based row lookup and replacement over the Person list held in Data_Person.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 添加, 删除, 修改, 查询
/// </summary>
public static class Table_Person {
    public static List<Person> Data_Person;
    /// <summary>
    /// 添加表 (根据插入的行索引查找)
    /// </summary>
    /// <param name='rowIndex'>
    /// 行索引
    /// </param>
    /// <param name='addPersonData'>
    /// 添加的实体类
    /// </param>
    public static bool AddRow(int rowIndex, Person addPersonData) {
        return false;
    }

    /// <summary>
    /// 删除表 (根据指定的行索引删除)
    /// </summary>
    /// <param name='rowIndex'>
    /// 行索引
    /// </param>
    public static bool ReduceRow(int rowIndex) {
        return false;
    }

    /// <summary>
    /// 查询表 (根据指定的行索引查找)
    /// </summary>
    /// <param name='rowIndex'>
    /// 行索引
    /// </param>
    public static Person QueryRow(int rowIndex) {
        // Index 1 maps to element 0. Zero, negatives and values past Count give null.
        if (rowIndex <= 0 || rowIndex > Data_Person.Count) {
            return null;
        }
        return Data_Person[rowIndex - 1];
    }

    /// <summary>
    /// 查询表 (全部查找)
    /// </summary>
    public static List<Person> QueryRowAll() {
        // Returns the shared list, not a copy.
        return Data_Person;
    }

    /// <summary>
    /// 修改表 (根据指定的行索引修改为新实体类)
    /// </summary>
    /// <param name='rowIndex'>
    /// 行索引
    /// </param>
    /// <param name='modifyPersonData'>
    /// 修改为新实体类
    /// </param>
    public static bool ModifyRow(int rowIndex, Person modifyPersonData) {
        // An out-of-range index changes nothing and returns false. Otherwise the stored reference
        // is replaced by the given object.
        if (rowIndex <= 0 || rowIndex > Data_Person.Count) {
            return false;
        }
        Data_Person[rowIndex - 1] = modifyPersonData;
        return true;
    }
}
