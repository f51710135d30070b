/*
 * Holds scene names as static strings, so code can refer to them by field.
 */
using UnityEngine;
/// <summary>
/// Scene manage.
/// </summary>
public static class SceneLoadingManage {
	public static string Loading = "Loading";
    public static string Main = "Main";
    public static string City = "City";
    public static string Seaport = "Seaport";
    public static string Mountain = "Mountain";
}
