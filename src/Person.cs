/*
 * Holds three private strings with no accessors.
 */
using UnityEngine;

public class Person {
    private string strName = string.Empty;
    private string address = string.Empty;
    private string phoneNumber = string.Empty;
}
