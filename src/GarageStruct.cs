/*
 * Serializable garage record: ID, scene name and type, and the car's starting position and
 * rotation in that scene.
 */
using System;
using UnityEngine;

[Serializable]
public class GarageStruct
{
	public int garageID = 1; // 车库ID
	public String senceName = "City"; // 对应的场景名字
	public SceneType sceneType = SceneType.City; // 场景类型
	public Vector3 originPosition = Vector3.zero;// 初始位置
	public Vector3 originEulerAngles = Vector3.zero;// 初始角度
}
