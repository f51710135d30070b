/*
 * Caches Unity layer indices, looked up by name once when the static class is first used; a name
 * missing from the project's layers yields -1.
 */
using UnityEngine;
/// <summary>
/// Layer manage.
/// </summary>
public static class LayerManage {
	public static int GUI = LayerMask.NameToLayer ("GUI");
	public static int Ground = LayerMask.NameToLayer ("Ground");
	public static int PlayerCar = LayerMask.NameToLayer ("PlayerCar");
	public static int AICar = LayerMask.NameToLayer ("AICar");
	public static int Wall = LayerMask.NameToLayer ("Wall");
	public static int SmallObject = LayerMask.NameToLayer ("SmallObject");
	public static int Box = LayerMask.NameToLayer ("Box");
    public static int Tree = LayerMask.NameToLayer("Tree");
}
