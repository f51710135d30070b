/*
 * At start, runs a flood fill on a fixed 5×6 grid. It logs each cell linked to the start cell
 * through edge-adjacent cells of equal value.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	void Start () {
		int [][]array = new int[][] {
			new int[] { 1, 3, 2, 3, 5, 1 },
			new int[] { 2, 4, 4, 1, 3, 3 },
			new int[] { 4, 1, 4, 2, 4, 4 },
			new int[] { 2, 4, 4, 4, 4, 3 },
			new int[] { 5, 4, 2, 1, 1, 3 }
		};

		StartFloodFill (array, 3, 2);
	}

	/// <summary>
	/// Marks a cell in arraySign before comparing it, so each cell is visited at most once,
	/// matching or not. Only matching cells spread to their four neighbours, and each logs after
	/// its neighbours finish.
	/// </summary>
	private void FloodFill(int[][] array, int[][] arraySign, int x, int y, int targetValue)
	{
		if (array == null || arraySign == null) {
			return;	
		}
		// Column bounds come from row 0, so all rows are taken to be as long as the first.
		if (x < 0 || x >= array.Length || y < 0 || y >= array[0].Length) {
			return;	
		}
		if (arraySign [x] [y] != 0) {
			return;	
		}
		arraySign [x] [y] = 1;

        if (targetValue == array [x] [y]) {
			FloodFill (array,arraySign, x + 1, y, targetValue);
			FloodFill (array,arraySign, x - 1, y, targetValue);
			FloodFill (array,arraySign, x, y - 1, targetValue);
			FloodFill (array,arraySign, x, y + 1, targetValue);
			Debug.Log(x + " " + y);
		}
	}

	private void StartFloodFill(int[][] array,int x,int y)
	{
		if (array == null) {
			return;	
		}
		if (x < 0 || x >= array.Length || y < 0 || y >= array[0].Length) {
			return;	
		}
		int [][]arraySign = new int[array.Length][];
		for (int i = array.Length - 1; i >= 0; --i) {
			arraySign[i] = new int[array[0].Length];
			for (int j = array[0].Length - 1; j >= 0; --j) {
				arraySign[i][j] = 0;	
			}
		}

		// The target is the start cell's value. For (3,2) it is 4, read from row {2,4,4,4,4,3}.
		FloodFill (array, arraySign,x, y, array[x] [y]);
	}
}
