/*
 * Edits and exports garage placement data. EditorAwake gives GaragesPosition one child marker
 * object per garage. SaveData writes the Data_Garages entries as comma-separated lines to
 * GameData/GarageData.txt under the project's Resources folder, creating the folder if needed.
 * Both size their work by GarageManage.GarageCount.
 */
using System.Globalization;
using UnityEngine;

public class GarageSetUp : MonoBehaviour {

	private string fileName = "GarageData";

	public GameObject[] GaragesPosition = null;
	
	public GarageStruct[] Data_Garages = new GarageStruct[GarageManage.GarageCount];


	public void EditorAwake() {

		// Markers are created only when the array is unset or empty, so an existing assignment is
		// never replaced. They are named GaragesPosition_01, GaragesPosition_02 and so on, and
		// parented under this object.
		if (GaragesPosition == null || GaragesPosition.Length == 0) {
			GaragesPosition = new GameObject[GarageManage.GarageCount];
			
			for (int i = 0; i < GarageManage.GarageCount; i++) {
				GaragesPosition [i] = new GameObject ("GaragesPosition_0" + (i + 1));
				GaragesPosition [i].transform.SetParent (transform);
			}
			
		}
	}

    public void SaveData() {

        string fileData = fileName + ".txt";
        //File path.  
        string path = "Assets/Resources/GameData/";

        //Check if the directory exists. If not, create it.  
        if (!System.IO.Directory.Exists(path)) {
            System.IO.Directory.CreateDirectory(path);
        }

        //Check if the file exists. If so, delete it.  
        if (System.IO.File.Exists(path + fileData)) {
            System.IO.File.Delete(path + fileData);
        }

        //Write data.  
        using System.IO.StreamWriter file = new System.IO.StreamWriter(path + fileData);

        // Each line holds the scene name, the scene type as its integer, then position x, y, z and
        // Euler angles x, y, z with two decimals each. Data_Garages needs at least GarageCount
        // entries.
        string text = string.Empty;
        for (int i = 0; i < GarageManage.GarageCount; i++) {
			text = Data_Garages [i].senceName + "," + ((int)Data_Garages[i].sceneType).ToString() + "," + Data_Garages [i].originPosition.x.ToString ("0.00", CultureInfo.InvariantCulture) + "," + 
				Data_Garages [i].originPosition.y.ToString ("0.00", CultureInfo.InvariantCulture) + "," + Data_Garages [i].originPosition.z.ToString ("0.00", CultureInfo.InvariantCulture)+ "," + 
				Data_Garages [i].originEulerAngles.x.ToString ("0.00", CultureInfo.InvariantCulture) + "," + Data_Garages [i].originEulerAngles.y.ToString ("0.00", CultureInfo.InvariantCulture) + "," + Data_Garages [i].originEulerAngles.z.ToString ("0.00", CultureInfo.InvariantCulture);
            file.WriteLine(text);
        }
        file.Flush();
        file.Close();
        Debug.Log("Succeed!");
    }
}
