/*
 * Plain achievement row in the WelveVo namespace, read through Table_Achievement. Defaults are a
 * gold money reward, no car (-1), the Detect kind and the Power technology.
 */
using UnityEngine;

namespace WelveVo
{
    public class AchievementStruct
    {
        public int achievementID;
        public string describeInfo = string.Empty;
        public AchievementType achievementType = AchievementType.Detect;
        public AchievementStatisticsType statisticsType;
        public AchievementDetectType detectType;
        public float tartgetValue;
        public GiftType giftType = GiftType.Money;
        public MoneyType moneyType = MoneyType.Gold;
        public int moneyNum;
        public int carType = -1;
        public int carTypePoints;
        public TechnologyPointType technologyPointType = TechnologyPointType.Power;
        public int technologyPoints;
    }
}
