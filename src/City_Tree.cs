/*
 * Removes the listed trees when memory quality is Low or below; otherwise static-batches every
 * mesh under this object at load.
 */
using UnityEngine;

public class City_Tree : MonoBehaviour {

    public GameObject[] city_Trees;

	void Awake()
    {
        if((int)QuailtyManage.GetGMemoryQuality() <= (int)Quality.Low)
        {
            for (int i = 0; i < city_Trees.Length; i++)
            {
                Destroy(city_Trees[i].gameObject);
            }
        }
        else
            StaticBatchingUtility.Combine(this.gameObject);
    }
}
