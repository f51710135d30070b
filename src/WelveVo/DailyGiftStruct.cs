/*
 * One daily-gift row: a reward kind with a money amount and currency, car points of a given type,
 * or technology points of a given type. The default is gold money of zero.
 */
using UnityEngine;

namespace WelveVo
{
    public class DailyGiftStruct
    {
        public int DailyGiftID = 1;

        public GiftType giftType = GiftType.Money;      // 奖励类型
        public MoneyType moneyType = MoneyType.Gold;    // 金额类型
        public int moneyNum = 0;                        // 金额数量

        public int carPointType = 1;                    // 汽车积分类型
        public int carPointNum = 1;                     // 汽车积分数量
        public TechnologyPointType technologyPointType = TechnologyPointType.Brake;
        public int technologyPointNum = 1;
    }
}
