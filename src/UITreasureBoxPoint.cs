/*
 * Places one marker sprite on the minimap for each treasure box spawn point in the current scene,
 * and hides those whose state is 1. Start picks the scene's point data, grades and states. It
 * projects each world point onto the map with the parent UIMap's offset and scale, then subscribes
 * so SetState reruns whenever TreasureBoxManage reports a box was taken. OnDestroy removes the
 * subscription.
 */
using UnityEngine;

public class UITreasureBoxPoint : MonoBehaviour
{
    public static string[] spritePointNames = new string[3] { "lvBaoXiang_Dian", "lanBaoXiang_Dian", "ziBaoXiang_Dian" };
    public UISprite prefabTreasureBoxPoint;
    public UISprite[] spr_TreasureBoxPoints;
    private int count;
    private int[] treasureBoxsState;
    private TreasureBoxGrade[] treasureBoxGrade;
    private TreasureBoxPointStruct[] treasureBoxsPointStruct;
    private UIMap m_uiMap;
    private void Start()
    {
        m_uiMap = gameObject.GetComponentInParent<UIMap>();

        // Only City, Seaport and Mountain have point data. Any other scene gets count 0 and
        // one-element placeholder arrays, so no markers are made.
        switch (GlobalData.SceneType)
        {
            case SceneType.City:
                count = TreasureBoxPointsData.GetTreasureBoxPoints_City_Number();
                treasureBoxGrade = TreasureBoxBrithManage.city_TreasureBoxsGrade;
                treasureBoxsState = TreasureBoxBrithManage.city_TreasureBoxsState;
                treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_CityData();
                break;
            case SceneType.Seaport:
                count = TreasureBoxPointsData.GetTreasureBoxPoints_Seaport_Number();
                treasureBoxGrade = TreasureBoxBrithManage.seaport_TreasureBoxsGrade;
                treasureBoxsState = TreasureBoxBrithManage.seaport_TreasureBoxsState;
                treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_SeaportData();
                break;
            case SceneType.Mountain:
                count = TreasureBoxPointsData.GetTreasureBoxPoints_Mountain_Number();
                treasureBoxGrade = TreasureBoxBrithManage.mountain_TreasureBoxsGrade;
                treasureBoxsState = TreasureBoxBrithManage.mountain_TreasureBoxsState;
                treasureBoxsPointStruct = TreasureBoxPointsData.GetTreasureBoxPoints_MountainData();
                break;

            default:
                count = 0;
                treasureBoxGrade = new TreasureBoxGrade[1];
                treasureBoxsState = new int[1];
                treasureBoxsPointStruct = new TreasureBoxPointStruct[1];
                Debug.Log("TreasureBoxControl ScenesType");
                break;
        }
       

        // The grade, state and point arrays must each hold at least count entries.
        spr_TreasureBoxPoints = new UISprite[count];
        for (int i = 0; i < count; i++)
        {
            Vector3 position = treasureBoxsPointStruct[i].position;

            // Height is dropped. The point is shifted by the map offset and scaled by
            // MapSize/mapLength. Example: world (1050, 5, 2100), zero offset, 1024/2100 gives
            // (512, 0, 1024).
            position.y = 0;
            position.x -= m_uiMap.offsetPosition.x;
            position.z -= m_uiMap.offsetPosition.y;
            position *= (m_uiMap.MapSize / m_uiMap.mapLength);

            UISprite spr = Instantiate(prefabTreasureBoxPoint) as UISprite;
            // The clone is activated explicitly, so the prefab itself may stay inactive.
            NGUITools.SetActive(spr.gameObject, true);
            spr.transform.SetParent(this.transform);
            // World Z becomes the sprite's local Y on the flat map.
            spr.transform.localPosition = new Vector3(position.x, position.z, 0);
            spr.transform.localScale = Vector3.one;

            // The grade value minus 1 indexes the three sprite names, so grades are expected to be
            // 1, 2 or 3.
            spr.spriteName = spritePointNames[(int)treasureBoxGrade[i] - 1];

            spr_TreasureBoxPoints[i] = spr;
        }

        TreasureBoxManage.RegisterOnGetTreasureBoxListener(OnGetMyTreasureBox);
        this.SetState();
    }

    private void OnDestroy()
    {
        TreasureBoxManage.UnRegisterOnGetTreasureBoxListener(OnGetMyTreasureBox);
    }

    private void SetState()
    {
        for (int i = 0; i < count; i++)
        {
            // State 1 hides the marker; any other value shows it. This reads the state array
            // stored in Start at the time of the call.
            if (treasureBoxsState[i] == 1)
            {
                NGUITools.SetActive(spr_TreasureBoxPoints[i].gameObject, false);
            }
            else
            {
                NGUITools.SetActive(spr_TreasureBoxPoints[i].gameObject, true);
            }
        }
    }

    /// <summary>
    /// The arguments are ignored; every marker is refreshed.
    /// </summary>
    private void OnGetMyTreasureBox(TreasureBoxGrade treasureBoxGrade, Vector3 poition, int group)
    {
        this.SetState();
    }
}
