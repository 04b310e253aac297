// Stand-in for the Ultimate Mobile plug-in: a sign-in and game services stand-in that keeps scores
// and achievements locally and prints them, and a billing stand-in that answers unpaid.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE { }

public class UM_GameServiceManager
{
    static UM_GameServiceManager current;
    readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    readonly List<string> achievements = new List<string>();

    public static UM_GameServiceManager instance { get { return current ?? (current = new UM_GameServiceManager()); } }
    public static UM_GameServiceManager Instance { get { return instance; } }
    public UM_ConnectionState ConnectionSate { get; private set; }

    /// <summary>Signs in a local player.</summary>
    public void Connect()
    {
        // Sign-in succeeds at once here; with real game services it is asynchronous and can fail.
        ConnectionSate = UM_ConnectionState.CONNECTED;
        GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
        Console.WriteLine("game services: signed in");
    }

    public void SubmitScore(string leaderboardId, long score)
    {
        // Each submission overwrites the stored score, even with a lower one; leaderboard services
        // keep the player's best.
        scores[leaderboardId] = score;
        Console.WriteLine("game services: score " + score + " on " + leaderboardId);
    }

    public void UnlockAchievement(string achievementId)
    {
        if (achievements.Contains(achievementId)) return;
        achievements.Add(achievementId);
        Console.WriteLine("game services: unlocked " + achievementId);
    }

    public void ShowLeaderBoardUI(string leaderboardId)
    {
        long score;
        Console.WriteLine("game services: leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out score) ? score.ToString() : "no score"));
    }

    public void ShowAchievementsUI()
    {
        Console.WriteLine("game services: achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements)));
    }
}

public static class GooglePlayConnection
{
    public static GPConnectionState State;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

/// <summary>Billing stand-in: nothing is ever bought through it.</summary>
public class UM_InAppPurchaseManager
{
    static UM_InAppPurchaseManager current;
    readonly List<string> owned = new List<string>();

    public static UM_InAppPurchaseManager instance { get { return current ?? (current = new UM_InAppPurchaseManager()); } }
    public static UM_InAppPurchaseManager Instance { get { return instance; } }
    public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;
    public bool IsInited { get; private set; }

    public void Init() { IsInited = true; }

    /// <summary>The purchase flow always finishes unpaid.</summary>
    public void Purchase(string productId)
    {
        Console.WriteLine("billing: purchase of " + productId + " not paid");
        Finish(productId, false);
    }

    public void RestorePurchases() { Console.WriteLine("billing: nothing to restore"); }

    public bool IsProductPurchased(string productId) { return owned.Contains(productId); }

    /// <summary>Only for a test's own call: the store reports the product bought.</summary>
    public void MarkProductPurchased(string productId)
    {
        owned.Add(productId);
        Finish(productId, true);
    }

    static void Finish(string productId, bool success)
    {
        if (OnPurchaseFlowFinishedAction != null) OnPurchaseFlowFinishedAction(new UM_PurchaseResult { isSuccess = success, product = new UM_InAppProduct { id = productId } });
    }
}
