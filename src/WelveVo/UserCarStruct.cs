/*
 * Saved state of one player car: one-based ID, system, power, control and brake grades, selected
 * paint ID and purchase flag.
 */
using UnityEngine;

namespace WelveVo
{
    public class UserCarStruct
    {
        public int carID = 1;

        public int systemGrade = 1;
        public int powerGrade = 1;
        public int controlGrade = 1;
        public int brakeGrade = 1;
        public int carPaintColorID = 1;
        public int purchaseState = 0;
    }
}
