/*
 * Starts the game with 57 saved coins and checks that the menu shows them, that analytics and ads
 * start during launch, and that game services connect between 0.9 and 1.1 seconds later.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void Launch_ShowsSavedCoins_StartsServicesAndConnectsASecondLater()
    {
        string printed = Play.Printed(() => Play.Fresh(("COIN_AVAILABLE", 57)));

        Assert.Equal(GameLogic.STATE.Menu, GameLogic.Instance.state);
        Assert.Equal("57", Play.Text("CoinTotal"));
        Assert.Contains("analytics: session started", printed);
        Assert.Contains("ads: started", printed);
        Host.Run(0.9f);
        Assert.NotEqual(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
        Host.Run(0.2f);
        Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
    }
}
