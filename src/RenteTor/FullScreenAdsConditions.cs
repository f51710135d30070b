/*
 * Rate-limits pause ads: PauseConditionsMet turns true once 15 or more unscaled seconds have
 * passed since construction or since the last PauseDisplayed call, and that call restarts the
 * wait.
 */
using UnityEngine;

namespace RenteTor
{
    public class FullScreenAdsConditions
    {
        private float lastPauseTime;
        private float intervalPauseTime = 15;    //15 秒

        public FullScreenAdsConditions()
        {
            lastPauseTime = Time.unscaledTime;
        }

        public bool PauseConditionsMet()
        {
            // Unscaled time keeps counting while Time.timeScale is 0.
            if (Time.unscaledTime - lastPauseTime >= intervalPauseTime)
            {
                return true;
            }
            return false;
        }

        public void PauseDisplayed()
        {
            lastPauseTime = Time.unscaledTime;
        }
    }
}
