/*
 * Keeps one copy of the player's score, play count and coins, and reports them to game services. A
 * singleton lives across scenes and saves through CryptoPlayerPrefs. Level 1 uses plain keys such
 * as BEST_SCORE, while higher levels add a _LEVEL_ suffix. During a round, OnTriggerScore and
 * OnCollectCoin update fields in memory, and OnGameOver writes them through SaveData, which also
 * checks achievement thresholds and submits the best score. Coin bonuses, purchases and level
 * unlocks are saved right away. Achievement and leaderboard calls are made only when the game
 * service reports a connection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;
using System;

public class ScoreManager : MonoBehaviour {
    public static ScoreManager Instance;
    /// <summary>
    /// Loaded per level by LoadData and increased by OnGameStart. It is written back only in
    /// SaveData.
    /// </summary>
    private int playCount;
    private int playerScore;
    private int playerBestScore;
    private int coinAvailable;
    /// <summary>
    /// Coins picked up in the current round only. SaveData adds them to the stored lifetime total.
    /// </summary>
    private int coinCollectInGame;
    /// <summary>
    /// The lifetime coin count, used only for the coin achievements.
    /// </summary>
    private int coinCollectTotal;

    /// <summary>
    /// Holds the lock state and coin price of one level. gameLevels index i holds the data for
    /// levelId i + 1.
    /// </summary>
    [System.Serializable]
    public class GameLevel {
        public bool isLocked = true;
        public int price = 1000;
    }


    public GameLevel[] gameLevels;
    

    /// <summary>
    /// A second instance is destroyed, so every caller reaches the first one through Instance.
    /// </summary>
    void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            if (Instance != this) {
                Destroy(gameObject);
            }
        }
    }

    void Start() {
        // The connect request is delayed by one second after Start.
        StartCoroutine(InitGameCenter());
    }


    IEnumerator InitGameCenter() {
        yield return new WaitForSeconds(1f);
        UM_GameServiceManager.instance.Connect();
    }


    /// <summary>
    /// Resets the per-round score and coin count. The play count goes up here but is saved only at
    /// game over.
    /// </summary>
    public void OnGameStart() {
        playCount += 1;
        playerScore = 0;
        coinCollectInGame = 0;
    }


    public void OnGameOver() {
        SaveData();
    }

    public void ShowLeaderboardUI() {
        // When not connected, the button starts a connect attempt instead of opening the
        // leaderboard.
        if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.Instance.ShowLeaderBoardUI("riskyroad_leaderboard_1");
        } else {
            UM_GameServiceManager.Instance.Connect();
        }
    }

    public void ShowAchievementUI() {
        // This checks the Google Play connection state, while ShowLeaderboardUI checks the game
        // service state.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
            UM_GameServiceManager.Instance.ShowAchievementsUI();
        } else {
            UM_GameServiceManager.Instance.Connect();
        }        
    }



    /// <summary>
    /// Must run after GameMode.Instance.levelId is set, because the keys depend on it. A levelId
    /// below 1 leaves the score and play count as they were.
    /// </summary>
    public void LoadData() {
        if (GameMode.Instance.levelId > 1) {
            playerBestScore = CryptoPlayerPrefs.GetInt("BEST_SCORE_LEVEL_" + GameMode.Instance.levelId.ToString()); 
            playCount = CryptoPlayerPrefs.GetInt("TOTAL_PLAY_LEVEL_" + GameMode.Instance.levelId.ToString());                 
        } else if (GameMode.Instance.levelId == 1) {
            playerBestScore = CryptoPlayerPrefs.GetInt("BEST_SCORE");
            playCount = CryptoPlayerPrefs.GetInt("TOTAL_PLAY");
        }
        
        coinAvailable = CryptoPlayerPrefs.GetInt("COIN_AVAILABLE"); 
        coinCollectTotal = CryptoPlayerPrefs.GetInt("COIN_COLLECT_TOTAL"); 
        // Refreshes the lock flags in gameLevels from storage.
        LoadGameLevels();        
    }


    void SaveData() {
        //First check stored total coin collection and then add round collect to it
        coinCollectTotal = CryptoPlayerPrefs.GetInt("COIN_COLLECT_TOTAL"); 
        // The total is read back from storage before adding, so the round's coins are counted once
        // per save. For example, a stored 90 plus 12 coins this round gives 102.
        coinCollectTotal += coinCollectInGame; 

        // The best score only rises, so saving a weak round keeps the old record.
        if (playerScore > playerBestScore) {
            playerBestScore = playerScore;
        }

        if (GameMode.Instance.levelId > 1) {
            CryptoPlayerPrefs.SetInt("TOTAL_PLAY_LEVEL_" + GameMode.Instance.levelId.ToString(), playCount);
            CryptoPlayerPrefs.SetInt("BEST_SCORE_LEVEL_" + GameMode.Instance.levelId.ToString(), playerBestScore);
        } else if (GameMode.Instance.levelId == 1) {
            CryptoPlayerPrefs.SetInt("TOTAL_PLAY", playCount);
            CryptoPlayerPrefs.SetInt("BEST_SCORE", playerBestScore);        
        }

        
        // COIN_AVAILABLE is written here as well, so coins collected during the round are stored
        // at game over.
        CryptoPlayerPrefs.SetInt("COIN_AVAILABLE", coinAvailable);
        CryptoPlayerPrefs.SetInt("COIN_COLLECT_TOTAL", coinCollectTotal);
        CryptoPlayerPrefs.Save();

        //Check global total play achievements...
        int totalPlay = CryptoPlayerPrefs.GetInt("TOTAL_PLAY") + CryptoPlayerPrefs.GetInt("TOTAL_PLAY_LEVEL_2") + CryptoPlayerPrefs.GetInt("TOTAL_PLAY_LEVEL_3");
        // The total adds up the plain key and the LEVEL_2 and LEVEL_3 keys. Each threshold is
        // checked on its own, so a total of 150 meets both the 5 and the 100 checks.
        if (totalPlay >= 5 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_1");
        }
        if (totalPlay >= 100 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_2");
        }
        if (totalPlay >= 1000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_3");
        }
        if (totalPlay >= 2000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_4");
        }
        if (totalPlay >= 3000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_5");
        }
        if (totalPlay >= 4000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_6");
        }
        if (totalPlay >= 5000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_7");
        }
        if (totalPlay >= 10000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_8");
        }

        //Check player round score achievemnts...
        if (playerScore > 0) {

            // The best score, not the round score, is submitted, and only when the round scored
            // above zero.
            if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.Instance.SubmitScore("riskyroad_leaderboard_" + GameMode.Instance.levelId.ToString(), playerBestScore);
            }

            if (playerScore >= 10 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_10");
            }
            if (playerScore >= 20 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_11");
            }
            if (playerScore >= 30 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_12");
            }
            if (playerScore >= 40 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_13");
            }
            if (playerScore >= 50 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_14");
            }
        } 


        //Check total coin collect achievements...
        if (coinCollectTotal >= 100 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            // The coin checks use the lifetime total after this round's coins are added.
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_20");
        }
        if (coinCollectTotal >= 500 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_21");
        }
        if (coinCollectTotal >= 1000 && UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_22");
        }
    }


    /// <summary>
    /// Reads straight from storage, so plays in the round not yet saved are not counted. It returns
    /// -1 when levelId is below 1.
    /// </summary>
    public int GetPlayCount() {
        if (GameMode.Instance.levelId > 1) {
            return CryptoPlayerPrefs.GetInt("TOTAL_PLAY_LEVEL_" + GameMode.Instance.levelId.ToString()); 
        } else if (GameMode.Instance.levelId == 1) {
            return CryptoPlayerPrefs.GetInt("TOTAL_PLAY");
        } else {
            return -1;
        }
    }


    public int GetCurrentScore() {
        return playerScore;
    }



    /// <summary>
    /// Re-reads storage and overwrites the cached best score, dropping any higher value kept only
    /// in memory.
    /// </summary>
    public int GetBestScore() {
        if (GameMode.Instance.levelId > 1) {
            playerBestScore = CryptoPlayerPrefs.GetInt("BEST_SCORE_LEVEL_" + GameMode.Instance.levelId.ToString()); 
            
        } else if (GameMode.Instance.levelId == 1) {
            playerBestScore = CryptoPlayerPrefs.GetInt("BEST_SCORE");
        }
        return playerBestScore;
    }

    /// <summary>
    /// Lets a menu read any level's best score without changing the current level. It returns -1
    /// for ids below 1.
    /// </summary>
    public int GetModeBestScore(int __levelId) {
        if (__levelId > 1) {
            return CryptoPlayerPrefs.GetInt("BEST_SCORE_LEVEL_" + __levelId.ToString());             
        } else if (__levelId == 1) {
            return CryptoPlayerPrefs.GetInt("BEST_SCORE");
        }
        return -1;
    }


    /// <summary>
    /// The score is set to the checkpoint number, not added to.
    /// </summary>
    public void OnTriggerScore(int __checkpointNumber) {
        playerScore = __checkpointNumber;
        

        // This compares against the best score as it stood at the start of the round, so the
        // high-score display is called at every checkpoint past the old record.
        if (playerScore > playerBestScore) {
            HudNewHighScore.Instance.Show();
        }


        // MenuLogic is notified after the score is set, so it reads the new value.
        MenuLogic.Instance.OnTriggerScore();
    }


    public int GetCoinAvailable() {
        return coinAvailable;
    }

    /// <summary>
    /// Copies the in-memory coin count into the shared coin label.
    /// </summary>
    public void CoinUpdate() {
        MenuLogic.Instance.panelCommonCoinTotal.text = coinAvailable.ToString();
    }


    /// <summary>
    /// Coins picked up in play are not saved here; they reach storage in SaveData or in the next
    /// call that writes COIN_AVAILABLE.
    /// </summary>
    public void OnCollectCoin() {
        coinCollectInGame += 1;
        coinAvailable += 1;
        MenuLogic.Instance.panelCommonCoinTotal.text = coinAvailable.ToString();
    }


    public void OnCollectAllBonusLetters() {
        // The bonus adds 40 coins and is saved straight away, not at game over.
        coinAvailable += 40;
        MenuLogic.Instance.panelCommonCoinTotal.text = coinAvailable.ToString();
        CryptoPlayerPrefs.SetInt("COIN_AVAILABLE", coinAvailable);
        CryptoPlayerPrefs.Save();
        SoundManager.Instance.PlayCoinVideoReward();

        CoinUpdate();
    }

    /// <summary>
    /// Saves the new balance at once. A negative value takes coins away, and nothing stops the
    /// balance from going below zero.
    /// </summary>
    public void AddCoins(int __c) {
        coinAvailable += __c;
        CryptoPlayerPrefs.SetInt("COIN_AVAILABLE", coinAvailable);
        CryptoPlayerPrefs.Save();
        CoinUpdate();
    }

    /// <summary>
    /// A fixed reward of 20 coins, saved at once with a sound.
    /// </summary>
    public void AddVideoCoins() {
        coinAvailable += 20;
        CryptoPlayerPrefs.SetInt("COIN_AVAILABLE", coinAvailable);
        CryptoPlayerPrefs.Save();

        SoundManager.Instance.PlayCoinVideoReward();

        CoinUpdate();
    }

    /// <summary>
    /// Spending is AddCoins with the sign flipped, so it is saved right away.
    /// </summary>
    public void UseCoins(int __c) {
        AddCoins(-__c);
    }

    /// <summary>
    /// Only levels 1 and 2 have an achievement here; other levels do nothing.
    /// </summary>
    public void AchievementUnlockAllCars() {
        if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            if (GameMode.Instance.levelId == 1) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_30");
            } else if (GameMode.Instance.levelId == 2) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_31");
            }
        }
    }

    public void AchievementUnlockAllEggs() {
        if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
            if (GameMode.Instance.levelId == 1) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_40");
            } else if (GameMode.Instance.levelId == 2) {
                UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_41");
            }
        }
    }


    void LoadGameLevels() {
         // The loop starts at 1 because index 0 is set to unlocked after it, whatever storage
         // holds. The key suffix is the array index, so levelId 2 reads GAMELEVEL_IS_UNLOCKED_1.
         for (int i = 1; i  < gameLevels.Length; i++) {            
            if (CryptoPlayerPrefs.GetInt("GAMELEVEL_IS_UNLOCKED_" + i.ToString()) == 1) {
                gameLevels[i].isLocked = false;
            } else {
                gameLevels[i].isLocked = true;
            }
        }
        gameLevels[0].isLocked = false;
    }


    /// <summary>
    /// Takes a 1-based levelId. For example, levelId 1 reads gameLevels[0], and an id outside 1 to
    /// gameLevels.Length throws.
    /// </summary>
    public bool IsGameLevelUnlocked(int __levelId) {
        if (!gameLevels[__levelId-1].isLocked) {
            return true; 
        } else {
            return false;
            
        }
    }


    /// <summary>
    /// Returns true if the level is already open or is bought now. It returns false, with an error
    /// sound and a coin shake, when coins are short.
    /// </summary>
    public bool GameLevelTryUnlock(int __levelId) {
        if (gameLevels[__levelId-1].isLocked) {
            

            // For example, with a price of 1000 and 1200 coins, the purchase goes through and
            // leaves 200.
            if (GetCoinAvailable() >= gameLevels[__levelId-1].price) {
                SoundManager.Instance.PlayUnlock();

                gameLevels[__levelId-1].isLocked = false;
                // UseCoins saves the new balance itself.
                Instance.UseCoins(gameLevels[__levelId-1].price);
                // The key uses levelId - 1, the same array index that LoadGameLevels reads on the
                // next load.
                CryptoPlayerPrefs.SetInt("GAMELEVEL_IS_UNLOCKED_" + (__levelId-1).ToString(), 1);
                CryptoPlayerPrefs.Save();


                // Only levels 2 to 5 have an unlock achievement.
                if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
                    if (__levelId == 2) {
                        UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_102");
                    } else if (__levelId == 3) {
                        UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_103");
                    } else if (__levelId == 4) {
                        UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_104");
                    } else if (__levelId == 5) {
                        UM_GameServiceManager.instance.UnlockAchievement("riskyroad_achievement_105");
                    }
                }

                return true;
            } else {
                SoundManager.Instance.PlayError();
                MenuLogic.Instance.ShakeCoins();
                return false;
            }
        } else {
            return true;
        }
    }

 
}
