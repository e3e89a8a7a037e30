/*
 * Picks a random coin reward for watching an ad. GetAdRewardData chooses one row from a fixed
 * table of character counts and coin ranges, and GiveReward draws an amount inside that row's
 * range.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using Casual;

public static class AdRewardManager
{
    public class AdRewardData
    {
        public int characterCnt; //キャラ人数
        public int minRewardCoin; //獲得コイン枚数の下限値
        public int maxRewardCoin; //獲得コイン枚数の上限値

        public AdRewardData()
        {
        }

        public AdRewardData(int characterCnt, int minRewardCoin, int maxRewardCoin)
        {
            this.characterCnt = characterCnt;
            this.minRewardCoin = minRewardCoin;
            this.maxRewardCoin = maxRewardCoin;
        }

    }

    /// <summary>
    /// Rows run in ascending character count from 1 to 10, and each gives an inclusive coin range.
    /// </summary>
    static AdRewardData[] defaultRewardData = new AdRewardData[] {
            new AdRewardData(1,100,200),
            new AdRewardData(2,250,450),
            new AdRewardData(3,500,950),
            new AdRewardData(4,1000,1450),
            new AdRewardData(5,1500,1950),
            new AdRewardData(6,2000,2250),
            new AdRewardData(7,2300,2550),
            new AdRewardData(8,2600,2850),
            new AdRewardData(9,2900,3150),
            new AdRewardData(10,3000,3500),
        };

    public static AdRewardData GetAdRewardData()
    {
        AdRewardData adRewardData = new AdRewardData();
        // No row is tested or skipped, so the loop ends holding the last row: 10 characters, 3000
        // to 3500 coins.
        foreach (AdRewardData rewardData in defaultRewardData)
        {
            adRewardData = rewardData;
        }

        return adRewardData;
    }

    public static int GiveReward()
    {
        AdRewardData currentAdRewardData = GetAdRewardData();
       {
            // Int Random.Range excludes its upper bound, so the +1 makes maxRewardCoin reachable.
            // For example, 3000 and 3501 give 3000 to 3500.
            return UnityEngine.Random.Range(currentAdRewardData.minRewardCoin, currentAdRewardData.maxRewardCoin+1);
        }

    }
}
