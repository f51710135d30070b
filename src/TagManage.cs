/*
 * Holds tag names as static strings, such as the main camera and crossing-detection tags.
 */
using UnityEngine;
/// <summary>
/// Tag manage.
/// </summary>
public static class TagManage {
    public static string MainCamera = "MainCamera";
	public static string CrossingDetect = "CrossingDetect";
	public static string Box = "Box";
    public static string Tree = "Tree";
}
