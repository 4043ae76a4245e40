// Rounds and match end, replay menu, pause menu, pad unplugged, on the diner stage with both
// fighters human (as the menu sets up multiplayer). Knockouts come from a light attack on a fighter left at 5 health.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives whole fights through the test engine and checks banners, scores, meters, scene loads and
/// recorded draws. Each test first calls StartFight, which caches the surviving controller in the
/// game field. Tests then chain KnockOut and NextRound in order: knock out, wait past the reload
/// and the intro, knock out again. The stage reload replaces both fighters, but the game field
/// keeps pointing at the same controller, so scores and stored meters stay readable across rounds.
/// The pause-menu and pad tests read the NewMenu flag on the main camera and the draws the engine
/// has recorded.
/// </summary>
public class RoundTests : GameTest
{
    /// <summary>
    /// Set by StartFight and never reassigned, because the same GameStateStuff object outlives each
    /// stage reload, as the first test asserts.
    /// </summary>
    GameControllerScript game;

    static GameObject P(int n) => GameObject.Find("Player " + n);
    /// <summary>
    /// A banner counts as shown when its GUI texture is enabled. The named object must exist, since
    /// its component is read directly.
    /// </summary>
    static bool Banner(string name) => GameObject.Find(name).guiTexture.enabled;
    /// <summary>
    /// Checks what was actually drawn, by kind and content, rather than any component flag.
    /// </summary>
    static bool Drawn(string kind, string content) => Engine.Draws.Any(d => d.Kind == kind && d.Content == content);

    void StartFight()
    {
        StartTwoHumanFight();
        // Looked up only after the fight has started, so the field refers to the controller that
        // later survives the reloads.
        game = GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>();
    }

    // The winner walks up to the enemy, left at 5 health, and knocks it out with a light attack.
    static void KnockOut(int winner)
    {
        // The enemy is reached through the winner's Enemy link, so the same helper works for
        // either side.
        var w = P(winner).GetComponent<PlayerBehaviour>();
        w.Enemy.GetComponent<State>().health = 5;
        Engine.Hold("Player " + winner + " Horizontal", 1);   // forward for both (player 2's axis is mirrored)
        // Walks for at most 120 frames, stopping once within 1.5 units. If the gap never closes,
        // the attack is still thrown and the assertions that follow fail instead of the loop
        // hanging.
        for (int i = 0; i < 120 && w.Getdistance() > 1.5f; i++) Engine.Step();
        Engine.Release("Player " + winner + " Horizontal");
        // One step with the stick released, so the release registers before the attack is pressed.
        Engine.Step();
        Engine.Press("Player " + winner + " LightAttack");
        // The caller asserts the knockout right after these 0.3 s, so the hit and its result must
        // land within them.
        Engine.Run(0.3f);
    }

    // Past the win and death clips (the reload) and the next round's intro.
    void NextRound()
    {
        // deathAndWinTime runs up to the reload, and the extra 3.2 s covers the new round's intro
        // before the fighters can act.
        Engine.Run(game.deathAndWinTime + 3.2f);
    }

    [Fact]
    public void AKnockoutWinsTheRoundAndTheNextRoundKeepsScoresMetersAndMusic()
    {
        StartFight();
        GameObject p1 = P(1), p2 = P(2);
        // The two sides get different meters, so the carry-over checks below can tell them apart.
        p1.GetComponent<State>().ultra = 50;
        p2.GetComponent<State>().ultra = 70;
        KnockOut(1);

        Assert.Equal(4, p2.GetComponent<Animations>().animationState);
        Assert.True(p1.GetComponent<PlayerBehaviour>().won);
        Assert.True(Banner("LastermannWin"));
        Assert.False(Banner("Slenderwin"));
        Assert.Equal(1, game.P1Score);
        Assert.Equal(0, game.P2Score);
        // The meters are read back after the knockout rather than taken from the values set above,
        // because the fight may have changed them. The controller must have stored exactly these
        // values.
        float ultra1 = p1.GetComponent<State>().ultra, ultra2 = p2.GetComponent<State>().ultra;
        Assert.Equal(ultra1, game.P1Ultra);
        Assert.Equal(ultra2, game.P2Ultra);
        // Drains the sounds recorded so far, so the final check only sees sounds started after the
        // reload.
        Engine.TakeSounds();

        Engine.Run(game.deathAndWinTime);
        // A destroyed Unity object compares as false, so the old reference shows that the scene
        // was replaced.
        Assert.False(p1);   // the stage was reloaded
        Assert.Same(game.gameObject, GameObject.Find("GameStateStuff"));
        Assert.Equal(1, game.P1Score);
        // Another 0.4 s after the reload is enough for the new fighters and the Round2 banner to
        // be in place.
        Engine.Run(0.4f);
        Assert.Equal(ultra1, P(1).GetComponent<State>().ultra);
        Assert.Equal(ultra2, P(2).GetComponent<State>().ultra);
        Assert.True(Banner("Round2"));
        Assert.True(GameObject.Find("RoundMusic").audio.isPlaying);
        // The music carries over from the previous round: it is still playing, yet no new
        // roundMusic sound was started.
        Assert.DoesNotContain(Engine.TakeSounds(), s => s.StartsWith("roundMusic"));
    }

    [Fact]
    public void Player2WinningTheSecondRoundShowsItsBannerAndRound3Follows()
    {
        StartFight();
        KnockOut(1);
        NextRound();
        KnockOut(2);
        Assert.True(Banner("Slenderwin"));
        Assert.False(Banner("LastermannWin"));
        Assert.Equal(1, game.P2Score);

        // Same timing as the first test: the win clips plus 0.4 s reach the next round's banner.
        Engine.Run(game.deathAndWinTime + 0.4f);
        Assert.True(Banner("Round3"));
        Assert.False(Banner("Round2"));
    }

    // Player 1 wins two rounds; the second knockout leaves it with some meter.
    void WinMatch()
    {
        StartFight();
        KnockOut(1);
        NextRound();
        // A non-zero meter before the deciding knockout makes the reset to 0 at match end
        // observable.
        P(1).GetComponent<State>().ultra = 50;
        KnockOut(1);
    }

    [Fact]
    public void TwoWinsEndTheMatchWithTheWinnerPathAndBannerThenTheReplayMenuPlaysTheStageAgain()
    {
        WinMatch();
        var camera = Find<CameraBehaviour>("Main Camera");
        Assert.True(camera.cutscene);
        // After the match win, the camera's cutscene path runs through the winner's
        // MovePointWinInverse child.
        Assert.Same(P(1).transform.Find("MovePointWinInverse"), camera.movePath[1]);
        Assert.True(Banner("Winner"));
        Assert.False(Banner("LastermannWin"));
        Assert.Equal(2, game.P1Score);

        GameObject p1 = P(1);
        Engine.Run(game.deathAndWinTime);
        // Once the end clips finish, the replay menu opens and the match state is cleared: the
        // scores, the stored meters and the meter on the old fighter object are all zeroed.
        Assert.True(Find<ReplayMenu>("Main Camera").menuActive);
        Assert.True(Drawn("texture", "MenuBackground"));
        Assert.Equal(0, game.P1Score);
        Assert.Equal(0, game.P1Ultra);
        Assert.Equal(0, p1.GetComponent<State>().ultra);

        // Player 1's Block confirms the replay. Two steps let the press be read and the load
        // happen.
        Engine.Press("Player 1 Block");
        Engine.Step(2);
        Assert.False(p1);   // the stage was loaded again
        Assert.Equal("Dinerstage_PC", Engine.LoadedScene);
        Assert.False(Find<ReplayMenu>("Main Camera").menuActive);
        Engine.Run(0.4f);
        Assert.True(Banner("Round1"));
    }

    [Fact]
    public void TheReplayMenuGoesBackToTheConsoleMenu()
    {
        WinMatch();
        Engine.Run(game.deathAndWinTime);
        Engine.Press("MenuBack");
        Engine.Step(2);
        Assert.Equal("ConfigurableStage", Engine.LoadedScene);
    }

    [Fact]
    public void ThePauseMenuHoldsTheFightersAndItsControlsItemShowsAndHidesThePicture()
    {
        StartFight();
        var menu = Find<NewMenu>("Main Camera");
        Engine.Press("Menu");
        Engine.Step();
        Assert.True(menu.menu);
        // Pausing mutes all audio through AudioListener and also turns on the camera blur.
        Assert.True(AudioListener.pause && Find<BlurEffect>("Main Camera").enabled);
        // Restart has the focus when the menu opens; the focused item is drawn as a box with arrow
        // markers.
        Assert.True(Drawn("box", "> Restart <"));
        Assert.True(Drawn("button", "Controls") && Drawn("button", "MainMenu"));

        Engine.Hold("Player 1 Horizontal", 1);
        Engine.Press("Player 2 LightAttack");
        Engine.Run(0.5f);
        Engine.Release("Player 1 Horizontal");
        // While paused, holding forward for 0.5 s leaves player 1 at its start x of -3, to two
        // decimals, and player 2's attack press never lands.
        Assert.Equal(-3, P(1).transform.position.x, 2);
        Assert.False(P(2).GetComponent<CombatBehaviour>().punched);

        // One step of Vertical at -1 moves the focus down from Restart to Controls.
        Engine.Hold("Vertical", -1);
        Engine.Step();
        Engine.Release("Vertical");
        Assert.True(Drawn("box", "> Controls <"));
        // MenuSelect on Controls toggles the picture: the first press shows it and the second
        // hides it.
        Engine.Press("MenuSelect");
        Engine.Step();
        Assert.True(Drawn("texture", "Controllstexture"));
        Engine.Press("MenuSelect");
        Engine.Step();
        Assert.False(Drawn("texture", "Controllstexture"));

        // Player 1's HeavyAttack closes the pause menu, which undoes both the audio pause and the
        // blur.
        Engine.Press("Player 1 HeavyAttack");
        Engine.Step();
        Assert.False(menu.menu);
        Assert.False(AudioListener.pause || Find<BlurEffect>("Main Camera").enabled);
        Engine.Hold("Player 1 Horizontal", 1);
        Engine.Run(0.3f);
        // Movement is back: 0.3 s of forward input carries player 1 past x -2.9.
        Assert.True(P(1).transform.position.x > -2.9f);
    }

    [Fact]
    public void RestartFromThePauseMenuFadesOutAndReloadsTheStage()
    {
        StartFight();
        GameObject p1 = P(1);
        // Releasing the escape key opens the same pause menu as the Menu button.
        Engine.KeyUp("escape");
        Engine.Step();
        Assert.True(Find<NewMenu>("Main Camera").menu);
        Engine.Press("MenuSelect");   // Restart has the focus
        Engine.Run(0.25f);
        // About halfway through the fade, alpha lies between 0.3 and 0.7 and the old stage still
        // exists. By 0.6 s in total the stage has been reloaded.
        Assert.InRange(CameraFade.Alpha, 0.3f, 0.7f);
        Assert.True(p1);
        Engine.Run(0.35f);
        Assert.False(p1);
        Assert.Equal("Dinerstage_PC", Engine.LoadedScene);
        Assert.False(Find<NewMenu>("Main Camera").menu);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void MainMenuFromThePauseMenuResetsTheScoresAndGoesBackToTheConsoleMenu()
    {
        StartFight();
        KnockOut(1);
        Engine.Press("Menu");
        Engine.Step();
        Engine.Hold("Vertical", 1);   // up from Restart wraps to MainMenu
        Engine.Step();
        Engine.Release("Vertical");
        Engine.Press("MenuSelect");
        Engine.Step(2);
        // Within two steps the scores are zeroed and GameStateStuff is gone. The console menu
        // scene is only in place after about another 0.6 s.
        Assert.Equal(0, game.P1Score);
        Assert.False(GameObject.Find("GameStateStuff"));
        Engine.Run(0.6f);
        Assert.Equal("ConfigurableStage", Engine.LoadedScene);
    }

    [Fact]
    public void AnUnpluggedPadOpensThePauseMenuOnceAndShowsTheConnectionPictureUntilItIsBack()
    {
        StartFight();
        var menu = Find<NewMenu>("Main Camera");
        // With no pads connected, the 1.1 s waits give the periodic connection check time to
        // notice the change.
        Engine.Pads = 0;
        Engine.Run(1.1f);
        Assert.True(menu.menu);
        Assert.True(Drawn("texture", "ConnectionMenu"));
        Engine.Run(2f);
        Assert.True(menu.menu);   // later checks do not toggle it again
        Engine.Pads = 1;
        Engine.Run(1.1f);
        Assert.False(Drawn("texture", "ConnectionMenu"));
        // Reconnecting hides the connection picture but leaves the pause menu open.
        Assert.True(menu.menu);
    }
}
