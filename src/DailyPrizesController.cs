/*
 * Grants a daily reward to the selected profile. It reads a persisted count of prizes already
 * taken and decides whether this claim is a super prize. Silver, gold and medal amounts are then
 * rolled from tiers keyed on the profile's challenge wins and shown in a modal. Finally they are
 * added to the profile and saved locally, and also to the cloud for registered profiles. All three
 * roll methods use the same win thresholds, and gold and medals are only nonzero on super days.
 */
using System;
using CommonTypes;
using UnityEngine;
using IWDependencyInjection;

public class DailyPrizesController : SingletonGameObject<DailyPrizesController>{
    public void GetDailyPrize(){
        int prizesTaken;
        // A missing key means no prize has been claimed yet, so the count starts at zero.
        if(!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_DailyPrizesTaken", out prizesTaken))
            prizesTaken = 0;

        // Zero is excluded because 0 % 3 is also 0. Super prizes therefore fall on counts 3, 6, 9,
        // which are the 4th, 7th and 10th claims.
        bool superPrize = prizesTaken != 0 && prizesTaken % 3 == 0;

        var challengeWinsCount = GlobalDataKeeper.runtime.GetSelectedProfileChallengeWinsCount();

        int silverPrizeCount = GetSilverPrizeCount(challengeWinsCount, superPrize);
        int goldPrizeCount = GetGoldPrizeCount(challengeWinsCount, superPrize);
        int medalsPrizeCount = GetMedalsPrizeCount(challengeWinsCount, superPrize);

        var modalMessage = (UIDailyPrizeMessage)UIModalMessage.Show(superPrize?"SpecialDailyPrizeMessage":"DailyPrizeMessage");
        modalMessage.Init(silverPrizeCount, goldPrizeCount, medalsPrizeCount, UIProfileStatsController.runtime.UpdateStats);
        var profile = GlobalDataKeeper.runtime.selectedProfile;
        profile.silverCount += silverPrizeCount;
        profile.goldCount += goldPrizeCount;
        profile.medalsCount += medalsPrizeCount;

        // The counter goes up after every claim, super or not, so the next call sees the new
        // value.
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_DailyPrizesTaken", prizesTaken + 1);
        GlobalDataKeeper.runtime.SaveSelectedInventory();
        if(GlobalDataKeeper.runtime.selectedProfile.IsRegistered){
            // A cloud save failure is only logged, and the local grant and save stand.
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, error=> {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }
    }

    int GetSilverPrizeCount(int challengeWinsCount, bool isSuperPrize){
        int silverPrizeCount;

        // Tiers are 0–5 wins, 6, 7–8, 9–11, 12, 13, then 14 or more.
        if(challengeWinsCount < 6){
            // The integer overload of Random.Range excludes its upper bound, so this yields 400 to
            // 699.
            silverPrizeCount = UnityEngine.Random.Range(400, 700);
        }else if(challengeWinsCount < 7){
            silverPrizeCount = UnityEngine.Random.Range(800, 1200);
        }else if(challengeWinsCount < 9){
            silverPrizeCount = UnityEngine.Random.Range(1400, 1700);
        }else if(challengeWinsCount < 12){
            silverPrizeCount = UnityEngine.Random.Range(1800, 2200);
        }else if(challengeWinsCount < 13){
            silverPrizeCount = UnityEngine.Random.Range(2800, 3300);
        }else if(challengeWinsCount < 14){
            silverPrizeCount = UnityEngine.Random.Range(3800, 4200);
        }else{
            silverPrizeCount = UnityEngine.Random.Range(4500, 5500);
        }
        if(isSuperPrize){
            // For example, 500 becomes 650 and 699 becomes 909.
            silverPrizeCount = (int)Mathf.Round(silverPrizeCount * 1.3f);
        }
        return silverPrizeCount;
    }
    int GetGoldPrizeCount(int challengeWinsCount, bool isSuperPrize){
        if(!isSuperPrize)
            return 0;
        
        int goldPrizeCount;
        if(challengeWinsCount < 6){
            // Yields 1 to 3, since the maximum is exclusive.
            goldPrizeCount = UnityEngine.Random.Range(1, 4);
        }else if(challengeWinsCount < 7){
            goldPrizeCount = UnityEngine.Random.Range(3, 6);
        }else if(challengeWinsCount < 9){
            goldPrizeCount = UnityEngine.Random.Range(5, 8);
        }else if(challengeWinsCount < 12){
            goldPrizeCount = UnityEngine.Random.Range(7, 10);
        }else if(challengeWinsCount < 13){
            goldPrizeCount = UnityEngine.Random.Range(9, 11);
        }else if(challengeWinsCount < 14){
            goldPrizeCount = UnityEngine.Random.Range(10, 13);
        }else{
            goldPrizeCount = UnityEngine.Random.Range(12, 16);
        }
        return goldPrizeCount;
    }
    int GetMedalsPrizeCount(int challengeWinsCount, bool isSuperPrize){
        if(!isSuperPrize)
            return 0;
        
        int medalsPrizeCount;

        if(challengeWinsCount < 6){
            // The lowest two tiers both give exactly one medal, with no roll.
            medalsPrizeCount = 1;
        }else if(challengeWinsCount < 7){
            medalsPrizeCount = 1;
        }else if(challengeWinsCount < 9){
            medalsPrizeCount = UnityEngine.Random.Range(3, 6);
        }else if(challengeWinsCount < 12){
            medalsPrizeCount = UnityEngine.Random.Range(5, 11);
        }else if(challengeWinsCount < 13){
            medalsPrizeCount = UnityEngine.Random.Range(10, 16);
        }else if(challengeWinsCount < 14){
            medalsPrizeCount = UnityEngine.Random.Range(15, 21);
        }else{
            // Yields 20 to 25.
            medalsPrizeCount = UnityEngine.Random.Range(20, 26);
        }
        return medalsPrizeCount;
    }
}
