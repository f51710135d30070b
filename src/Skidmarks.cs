/*
 * The skid marks left on the road. CarVisualShow adds a section under each skidding wheel; a
 * section joins the one before it from the same wheel into a strip. The oldest sections are
 * overwritten once maxMarks are laid.
 */
using UnityEngine;

/// <summary>
/// 轮胎印: 保存最近 maxMarks 段印记
/// </summary>
public class Skidmarks : MonoBehaviour {

	/// <summary>
	/// 一段轮胎印
	/// </summary>
	public struct MarkSection
	{
		public Vector3 position;
		public Vector3 normal;
		public float width;
		public float intensity;
		public int lastIndex;	// 同一条印记的上一段, -1 表示新印记
	}

	public int maxMarks = 1024;

	[HideInInspector]
	public MarkSection[] skidmarks;
	[HideInInspector]
	public int markCount;		// 已铺的段数(不超过 maxMarks)

	private int markIndex;		// 下一段写入的位置

	void Awake(){
		skidmarks = new MarkSection[maxMarks];
	}

	/// <summary>
	/// 在 position 处铺一段印记, 接在 lastIndex 那段之后; 返回这一段的序号, 供下一段接上
	/// </summary>
	public int AddSkidMark(Vector3 position, Vector3 normal, float width, float intensity, int lastIndex){
		MarkSection section = new MarkSection();
		section.position = position;
		section.normal = normal;
		section.width = width;
		section.intensity = Mathf.Clamp01(intensity);
		section.lastIndex = lastIndex;

		int index = markIndex;
		skidmarks[index] = section;
		markIndex = (markIndex + 1) % maxMarks;
		markCount = Mathf.Min(markCount + 1, maxMarks);
		return index;
	}
}
