/*
 * One treasure-box spot: one-based ID, box grade, world position and group number.
 */
using UnityEngine;

public class TreasureBoxPointStruct
{
    public int pointID;
    public TreasureBoxGrade treasureBoxGrade;
    public Vector3 position;
    public int groupID;
}
