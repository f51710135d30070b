/*
 * One car-table row: for a car and grade, the cost in technology points, in money of a given type
 * and in car points.
 */
using UnityEngine;

namespace WelveVo
{
    public class CarStruct
    {
        public int carTableID = 1;
        public int carID = 1;
        public CarType carType = CarType.Normal;
        public int gradeID = 1;
        public int upgradeTechnologyPoint = 1;
        public MoneyType moneyType = MoneyType.Gold;
        public int upgradeGoldNum = 1;
        public int upgradeCarPoint = 1;
    }
}
