/*
 * Unlocks achievements from shared GManager state. Update polls every frame for a reached goal, or
 * for a death in modes told apart by the Stage values 999, 9999 and 99999, and calls getTrophy for
 * each threshold passed. getTrophy sets the flag and spawns the GetUI popup only on the first
 * unlock, so repeated polling while a condition holds shows nothing more. Unlocking all of
 * trophies 1 to 18 also grants 21.
 */
using UnityEngine;

public class Trophy : MonoBehaviour
{
    private int totalScore = 0;
    [SerializeField] private GameObject GetUI;

    /// <summary>
    /// An id that is already unlocked does nothing here, but the call still runs the check for
    /// trophy 21.
    /// </summary>
    void getTrophy(int getTrophyNum)
    {
        if (!GManager.instance.achievements[getTrophyNum])
        {
                GManager.instance.achievements[getTrophyNum] = true;
                Instantiate(GetUI);
        }
        
        if(getTrophyNum != 21)
        {
            // Stops at the first locked id among 1..18; reaching 18 with every flag set awards 21.
            // The call with 21 skips this loop, so the recursion ends after one level.
            for(int i = 1; i <= 18; i++)
            {
                if(GManager.instance.achievements[i] == false)
                {
                    break;
                }
                if(i == 18) getTrophy(21);
            }
        }
    }

    void Update()
    {
        if (GManager.instance.GOAL)
        {
            // Grows by Score on every frame that GOAL stays true.
            totalScore += GManager.instance.Score;
            if(GManager.instance.Stage == 0)
            {
                getTrophy(1);
            }
            // Medal thresholds: more than 29 unlocks 10, more than 53 unlocks 11, and 63 or more
            // unlocks 12.
            if(GManager.instance.getAllMedalNum() > 29)
            {
                getTrophy(10);
            }
            if(GManager.instance.getAllMedalNum() > 53)
            {
                getTrophy(11);
            }
            if(GManager.instance.getAllMedalNum() >= 63)
            {
                getTrophy(12);
            }
            if(GManager.instance.jumpCount > 44)
            {
                getTrophy(13);
            }
            // Trophy 18 is for reaching the goal with control false; trophy 19 is for reaching it
            // with a Score below 1.
            if(!GManager.instance.control)
            {
                getTrophy(18);
            }
            if(GManager.instance.Score < 1)
            {
                getTrophy(19);
            }
            // Coin totals of 5000, 10000 and 50000 unlock 22, 23 and 24. The checks are
            // independent, so a large total unlocks all three on the same frame.
            if(GManager.instance.allCoin > 4999)
            {
                getTrophy(22);
            }
            if(GManager.instance.allCoin > 9999)
            {
                getTrophy(23);
            }
            if(GManager.instance.allCoin > 49999)
            {
                getTrophy(24);
            }
        }

        // Each check in these death blocks stands alone, so one run can unlock several trophies;
        // in Stage 9999, a Score of 7000 unlocks 25 and 26.
        if(GManager.instance.Stage == 9999 && GManager.instance.Death == true)
        {
            if(GManager.instance.Score > 1999)
            {
                getTrophy(25);
            }
            if(GManager.instance.Score > 5999)
            {
                getTrophy(26);
            }
            if(GManager.instance.Score > 11999)
            {
                getTrophy(27);
            }
            if(GManager.instance.Score > 24999)
            {
                getTrophy(28);
            }
            if(GManager.instance.Score > 49999)
            {
                getTrophy(29);
            }
        }

        if(GManager.instance.Stage == 99999 && GManager.instance.Death == true)
        {
            if(GManager.instance.Score > 3999)
            {
                getTrophy(30);
            }
            if(GManager.instance.Score > 9999)
            {
                getTrophy(31);
            }
            if(GManager.instance.Score > 27999)
            {
                getTrophy(32);
            }
            if(GManager.instance.Score > 44999)
            {
                getTrophy(33);
            }
            if(GManager.instance.Score > 71999)
            {
                getTrophy(34);
            }
        }

        // Example: Score 60000 unlocks 2, 3, 4 and 7, plus 20 if killSlime is 0, but not 6 (over
        // 79999) or 5 (over 117056).
        if (GManager.instance.Stage == 999 && GManager.instance.Death)
        {
            if (GManager.instance.Score > 4999)
            {
                getTrophy(2);
            }
            if (GManager.instance.Score > 11999)
            {
                getTrophy(3);
            }
            if (GManager.instance.Score > 29999)
            {
                getTrophy(4);
            }
            if (GManager.instance.Score > 117056)
            {
                getTrophy(5);
            }
            if (GManager.instance.Score > 79999)
            {
                getTrophy(6);
            }
            if (GManager.instance.Score > 49999)
            {
                getTrophy(7);
            }
            if(GManager.instance.killSlime> 99)
            {
                getTrophy(8);
            }
            if(GManager.instance.coin > 199)
            {
                getTrophy(9);
            }
            if(GManager.instance.level > 9)
            {
                getTrophy(16);
            }
            if(GManager.instance.Score > 49999 && GManager.instance.killSlime == 0)
            {
                getTrophy(20);
            }
        }

        // Applies after a death in any stage, including the modes above.
        if(GManager.instance.Death)
        {
            if(GManager.instance.missCount > 499)
            {
                getTrophy(14);
            }
            // Stages 7, 8 and 9 all award trophy 15.
            if(GManager.instance.Stage == 7 || GManager.instance.Stage == 8 || GManager.instance.Stage == 9)
            {
                getTrophy(15);
            }
            if(GManager.instance.endlessPlayCount >= 100)
            {
                getTrophy(17);
            }
        }
    }
    
    /// <summary>
    /// Sums medalNumber entries 1 through 15; index 0 is not counted.
    /// </summary>
    int MedalNum()
    {
        return GManager.instance.medalNumber[1] + GManager.instance.medalNumber[2] + GManager.instance.medalNumber[3] + GManager.instance.medalNumber[4] + GManager.instance.medalNumber[5] + GManager.instance.medalNumber[6] + GManager.instance.medalNumber[7] + GManager.instance.medalNumber[8] + GManager.instance.medalNumber[9] + GManager.instance.medalNumber[10] + GManager.instance.medalNumber[11] + GManager.instance.medalNumber[12] + GManager.instance.medalNumber[13] + GManager.instance.medalNumber[14] + GManager.instance.medalNumber[15];
    }
}
