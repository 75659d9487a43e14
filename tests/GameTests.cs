/*
 * Each test rebuilds the scene with Scene.Load, so play starts from three gods of ten followers
 * with player 1 to move. The helpers read the player list, the turn, the popup and the action
 * panel's lock. Tests either click as a button would, through ActionController's handlers, or call
 * PlayerService directly, then check followers, turn, labels and panels. Scene.Frame runs only
 * where a test checks what Update puts on screen.
 */
using System.Linq;
using LANRAFEN;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads a fresh scene through the example's loader and clicks as a button would.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Read from Scene.Actions after each load, because Load builds a new action panel.
    /// </summary>
    private readonly ActionController actions;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own Load, which clears
    /// GameObject.scene and the service singletons; no state from an earlier test carries over.
    /// </summary>
    public GameTests()
    {
        Scene.Load();
        actions = Scene.Actions;
    }

    /// <summary>
    /// Looks a player up by id rather than by list position; First throws if no player has that id.
    /// </summary>
    private static PlayerData Player(int id)
    {
        return PlayerService.instance.players.First(p => p.GetPlayerID() == id);
    }

    private static int Turn
    {
        get { return TurnService.instance.currentPlayerTurn; }
    }

    /// <summary>
    /// Find sees only active scene objects, so this is true only while the cloned popup is in the
    /// scene.
    /// </summary>
    private static bool PopupUp
    {
        get { return Scene.Popup != null; }
    }

    /// <summary>
    /// The same CanvasGroup flag that Program.Click checks before it runs an action button.
    /// </summary>
    private bool Unlocked
    {
        get { return actions.GetComponent<CanvasGroup>().interactable; }
    }

    [Fact]
    public void StartsWithThreeGodsOfTenFollowersAndFireToMove()
    {
        Scene.Frame();
        Assert.Equal(new[] { 10, 10, 10 }, PlayerService.instance.players.Select(p => p.GetFollowers()));
        Assert.Equal(1, Turn);
        Assert.Contains("portrait godFire", Scene.Screen());
    }

    [Fact]
    public void PortraitFollowsTheTurnAfterAnUpdate()
    {
        // Two buys move the turn from 1 through 2 to 3; the portrait shows godLight only after
        // Frame has run Update.
        actions.OnBuyWorshiopersClicked();
        actions.OnBuyWorshiopersClicked();
        Scene.Frame();
        Assert.Contains("portrait godLight", Scene.Screen());
    }

    [Fact]
    public void BuyingWorshippersAddsFiveAndPassesTheTurn()
    {
        actions.OnBuyWorshiopersClicked();
        // 10 followers plus 5 bought gives 15.
        Assert.Equal(15, Player(1).GetFollowers());
        Assert.Equal(2, Turn);
    }

    [Fact]
    public void PriestCostsFourFollowersOrShowsThePopupAndKeepsTheTurn()
    {
        actions.OnBuyPriestClicked();
        // 10 followers less the priest's cost of 4 gives 6.
        Assert.Equal(6, Player(1).GetFollowers());
        Assert.Equal(1, Player(1).GetPriests());
        Assert.Equal(2, Turn);

        // Player 2 is now to move and has 3 followers, one short of 4, so the popup comes up and
        // the turn stays with 2.
        Player(2).followersNumber = 3;
        actions.OnBuyPriestClicked();
        Assert.True(PopupUp);
        Assert.Equal(2, Turn);
        Assert.Equal(0, Player(2).GetPriests());
    }

    [Fact]
    public void AssassinIgnoresOneselfThenCostsOneFollowerAndKillsUpToFourOfTheRival()
    {
        actions.OnBuyAssasinClicked();
        Assert.True(actions.ChoosePlayerPanelAssasin.activeSelf);
        Assert.False(Unlocked);

        // Aiming at oneself leaves the chooser open and changes neither the turn nor any
        // followers.
        actions.DoAssassin(1);
        Assert.True(actions.ChoosePlayerPanelAssasin.activeSelf);
        Assert.Equal(1, Turn);
        Assert.Equal(10, Player(1).GetFollowers());

        actions.DoAssassin(2);
        Assert.Equal(9, Player(1).GetFollowers());
        // 0 to 4 killed, then the income of 1 as its turn begins.
        Assert.InRange(Player(2).GetFollowers(), 7, 11);
        Assert.Equal(2, Turn);
        Assert.False(actions.ChoosePlayerPanelAssasin.activeSelf);
        Assert.True(Unlocked);
    }

    [Fact]
    public void PreacherCostsFiveFollowersOrShowsThePopupAndClosesTheChooser()
    {
        actions.OnBuyPreacherClicked();
        actions.DoPreacher(3);
        Assert.Equal(5, Player(1).GetFollowers());
        Assert.Equal(new[] { 3 }, Player(1).GetPreacherList());
        Assert.Equal(2, Turn);

        // 4 followers is one short of the preacher's cost of 5.
        Player(2).followersNumber = 4;
        actions.OnBuyPreacherClicked();
        actions.DoPreacher(1);
        Assert.True(PopupUp);
        Assert.False(actions.ChoosePlayerPanelPreacher.activeSelf);
        Assert.True(Unlocked);
        Assert.Equal(2, Turn);
    }

    [Fact]
    public void OkClosesThePopup()
    {
        Player(1).followersNumber = 0;
        actions.OnBuyPriestClicked();
        Scene.Popup.GetComponent<InsufficientPopup>().onOkPressed();
        Assert.False(PopupUp);
    }

    [Fact]
    public void BackRaisesQuitting()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        actions.OnBackButtonClicked();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void TurnIncomePaysPerPriestAndPreacherAndDrainsThePreachersRival()
    {
        // Player 1's buy starts player 2's turn: 10, plus 2 at advantage 1, plus 2 for each of 2
        // priests, plus 2 for the preacher gives 18, while the preacher takes 2 from player 3,
        // leaving 8.
        Player(2).advantage = 1;
        Player(2).priestNumber = 2;
        Player(2).preachers.Add(3);
        actions.OnBuyWorshiopersClicked();
        Assert.Equal(10 + 2 + 2 * 2 + 2, Player(2).GetFollowers());
        Assert.Equal(8, Player(3).GetFollowers());
    }

    [Fact]
    public void GodLeftWithNothingIsCrossedOutWhenTheTurnPasses()
    {
        // With no followers, player 3 is crossed out as the turn passes, and only its mark shows.
        Player(3).followersNumber = 0;
        actions.OnBuyWorshiopersClicked();
        Assert.True(Scene.Label("XT").enabled);
        Assert.False(PlayerService.instance.IsStillAlive(3));
        Assert.False(Scene.Label("XF").enabled || Scene.Label("XI").enabled);
        Assert.True(PlayerService.instance.IsStillAlive(1) && PlayerService.instance.IsStillAlive(2));
    }

    [Fact]
    public void AttackerWithoutFollowersGetsThePopupAndKeepsTheTurn()
    {
        // 0 followers can't pay the assassin's cost of 1.
        Player(1).followersNumber = 0;
        actions.OnBuyAssasinClicked();
        actions.DoAssassin(2);
        Assert.True(PopupUp);
        Assert.Equal(1, Turn);
        Assert.Equal(10, Player(2).GetFollowers());
        Assert.False(actions.ChoosePlayerPanelAssasin.activeSelf);
        Assert.True(Unlocked);
    }

    [Fact]
    public void AssassinsOnARivalWithOnlyPreachersKillPreachers()
    {
        Player(2).followersNumber = 0;
        // Ten calls take player 1 from 10 followers to 0, one each; ending at 39 preachers or
        // fewer shows at least one was killed.
        Player(2).preachers.AddRange(Enumerable.Repeat(1, 40));
        for (int i = 0; i < 10; i++)
        {
            PlayerService.instance.SendAssassin(2, 1, 5);
        }
        Assert.Equal(0, Player(1).GetFollowers());
        Assert.Equal(0, Player(2).GetFollowers());
        Assert.InRange(Player(2).GetPreachers(), 0, 39);
    }

    [Fact]
    public void AssassinsKillNoMorePriestsOrPreachersThanTheRivalHas()
    {
        // Advantage 3 over 3 followers sends every roll to the one priest, or the one preacher.
        Player(2).followersNumber = 3;
        Player(2).priestNumber = 1;
        Player(2).advantage = 3;
        Player(3).followersNumber = 3;
        Player(3).preachers.Add(1);
        Player(3).advantage = 3;
        // Each call costs player 1 one follower, 10 to 8, and leaves both rivals at 3 followers,
        // so no more than the one priest or preacher dies.
        PlayerService.instance.SendAssassin(2, 1, 1000);
        PlayerService.instance.SendAssassin(3, 1, 1000);
        Assert.Equal(0, Player(2).GetPriests());
        Assert.Equal(0, Player(3).GetPreachers());
        Assert.Equal(new[] { 8, 3, 3 }, PlayerService.instance.players.Select(p => p.GetFollowers()));
    }

    [Fact]
    public void SpecialAttackKillsTheRivalsFollowersAlone()
    {
        // Player 2 loses 3 followers; the others keep 10.
        PlayerService.instance.SpecialAttack(2, 3);
        Assert.Equal(new[] { 10, 7, 10 }, PlayerService.instance.players.Select(p => p.GetFollowers()));
    }

    [Fact]
    public void SacrificeSpendsAdvantagePlusTwoPriestsAndPreachersAndLevelsUp()
    {
        // At advantage 0 the cost is 2 priests and 2 preachers, which spends all of both and
        // raises advantage to 1; player 2 below has one priest too few, so the call throws.
        Player(1).priestNumber = 2;
        Player(1).preachers.AddRange(new[] { 2, 3 });
        PlayerService.instance.Sacrifice(1);
        Assert.Equal(0, Player(1).GetPriests());
        Assert.Equal(0, Player(1).GetPreachers());
        Assert.Equal(1, Player(1).GetAdvantage());

        Player(2).priestNumber = 1;
        Player(2).preachers.AddRange(new[] { 1, 3 });
        Assert.Throws<InsufficientFundsException>(() => PlayerService.instance.Sacrifice(2));
    }
}
