/*
 * The gameplay tuning values read by the managers and the player ball: sign-in and revive
 * diamonds, bounce speed, invincibility combos, the story mode's play time, award and emoji
 * timings, and the ranges the endless mode samples its sessions from. The endless ranges fit the
 * shipped Level table: base ids 1-2, interval 1-2, and sessions of 6-8 floors, fewer than the
 * floors of any numeric level.
 */
using UnityEngine;

namespace EvriDor.Managers
{
    public class DataSetter : WSingleton<DataSetter>
    {
        [Header("Diamonds")]
        public int[] diamond_SignInRewards = { 10, 20, 30, 40, 50, 60, 100 };
        public int[] diamond_RevivePrizes = { 50, 50 };
        public int levelPassAward = 30;

        [Header("Player")]
        public float playerBounceVelocityY = 100f;
        public float playerBounceVelocityAdjustRatio = 1.1f;
        public int invincibleComboCondition = 3;
        public int invincibleComboCondition_StoryMode = 2;

        [Header("Story mode")]
        public float playTime = 60f;
        public float emojiPlayDelay_Anxious = 1f;
        public float emojiPlayDuration_Anxious = 2f;
        public float emojiLoopInterval_Anxious = 5f;
        public float emojiPlayDelay_Adored = 0.5f;
        public float emojiPlayDuration_Adored = 2f;
        public float emojiLoopInterval_Adored = 4f;

        [Header("Endless mode (integer ranges, maximum excluded)")]
        public int baseLevelIdRangeMin = 1;
        public int baseLevelIdRangeMax = 3;
        public int intervalNumRangeMin = 1;
        public int intervalNumRangeMax = 3;
        public int sessionFloorAmountRangeMin = 6;
        public int sessionFloorAmountRangeMax = 9;
    }
}
