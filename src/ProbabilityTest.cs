/*
 * Simulates 140,000 treasure-box openings at startup and logs how the gifts are spread. Each pass
 * draws one random number to pick a box grade and asks TreasureBoxOpenManage to open that box. It
 * then reads back the gift list that call produced and adds each gift to the counters below. Every
 * total is divided by 1000 before it is written to the console.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProbabilityTest : MonoBehaviour {

    int GoldCount = 0;
    int DiamondCount = 0;
    /// <summary>
    /// Indexed by carType minus one, so car types are expected to run from 1 to 8.
    /// </summary>
    int[] Cars = new int[8];
    int[] Technologys = new int[3];

    void Start()
    {
        List<TreasureBoxGiftStruct> list_Gift;
        for (int i = 0; i < 140000; i++)
        {
            // One draw in [0,1] gives Green 60%, Yellow 30% and Red 10% of the time; for example,
            // 0.75 fails the first test and passes the second, so it opens a Yellow box.
            float probability = Random.value;
            if (probability < 0.6)
            {
                TreasureBoxOpenManage.OpenTreasureBox(TreasureBoxGrade.Green);
            }
            else if(probability<0.9)
            {
                TreasureBoxOpenManage.OpenTreasureBox(TreasureBoxGrade.Yellow);
            }
            else
            {
                TreasureBoxOpenManage.OpenTreasureBox(TreasureBoxGrade.Red);
            }

            list_Gift = TreasureBoxOpenManage.GetListTreasureBoxGifts();

            for (int j = 0; j < list_Gift.Count; j++)
            {

                switch (list_Gift[j].giftType)
                {
                    case GiftType.Money:
                        if (list_Gift[j].moneyType == MoneyType.Gold)
                        {
                            GoldCount += list_Gift[j].moneyNum;
                        }
                        else
                        {
                            DiamondCount += list_Gift[j].moneyNum;
                        }
                        break;
                    case GiftType.CarPoint:
                        Cars[list_Gift[j].carType-1]++;
                        break;
                    case GiftType.TechnologyPoint:
                        Technologys[(int)list_Gift[j].technologyPointType - 1]++;
                        break;
                    default:
                        Debug.Log("What UITreasureBoxOpen????");
                        break;
                }
            }
        }

        // Integer division truncates, so a gold total of 2,345,678 is logged as 2345.
        Debug.Log("GoldCount = "+GoldCount / 1000 + " DiamondCount = " + DiamondCount / 1000);


        // The loop steps two cars at a time, so the array length must stay even or Cars[i+1] runs
        // past the end.
        for (int i = 0; i < Cars.Length; i+=2)
        {
            Debug.Log("Cars" + (i+1) + " = " + Cars[i] / 1000 + " Cars" + (i+2) + " = " + Cars[i+1] / 1000);
        }

        Debug.Log(" Power = " + Technologys[0] / 1000 + " Control = " + Technologys[1] / 1000 + " Brake = " + Technologys[2] / 1000);
    }

}
