/*
 * The skid marks left on the road. CarVisualShow adds a section under each skidding wheel; a
 * section joins the one before it from the same wheel into a strip. The oldest sections are
 * overwritten once maxMarks are laid.
 */
using UnityEngine;

/// <summary>
/// Skid marks: keeps the latest maxMarks sections
/// </summary>
public class Skidmarks : MonoBehaviour {

	/// <summary>
	/// One section of a skid mark
	/// </summary>
	public struct MarkSection
	{
		public Vector3 position;
		public Vector3 normal;
		public float width;
		public float intensity;
		public int lastIndex;	// previous section of the same mark, -1 for a new mark
	}

	public int maxMarks = 1024;

	[HideInInspector]
	public MarkSection[] skidmarks;
	[HideInInspector]
	public int markCount;		// sections laid (at most maxMarks)

	private int markIndex;		// where the next section goes

	void Awake(){
		skidmarks = new MarkSection[maxMarks];
	}

	/// <summary>
	/// Lays a section at position after the lastIndex one; returns its index for the next section to join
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
