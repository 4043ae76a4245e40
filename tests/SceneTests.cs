// The computer opponent, the CharacterTest and DebugMenu scenes, the PC menu and the scene helpers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    // Player 2 is SimpleAI on "Dinerstage_PC"; the fighters can act once the round starts, 3 s after the load.
    static GameObject Stage(float seconds)
    {
        // Every call loads a fresh stage, so tests never share fighters or AI state.
        Engine.LoadScene("Dinerstage_PC");
        Engine.Run(seconds);
        return GameObject.Find("Player 2");
    }

    /// <summary>
    /// Single throws unless exactly one box is drawn, so exactly one item may hold the focus.
    /// </summary>
    static string Focus() { return Engine.Draws.Single(d => d.Kind == "box").Content; }
    /// <summary>
    /// Only the first three buttons, in draw order, are compared, which is enough for the
    /// three-item menus these tests open.
    /// </summary>
    static string[] Labels() { return Engine.Draws.Where(d => d.Kind == "button").Select(d => d.Content).Take(3).ToArray(); }
    static void Select() { Engine.Press("MenuSelect"); Engine.Step(); }
    /// <summary>
    /// The 0.55 s wait outlasts the menu's repeat delay, so back-to-back Down calls move the focus
    /// one item each.
    /// </summary>
    static void Down() { Engine.Hold("Vertical", -1); Engine.Step(); Engine.Release("Vertical"); Engine.Run(0.55f); }
    /// <summary>
    /// Single likewise demands exactly one grid cell drawn as selected.
    /// </summary>
    static string Grid() { return Engine.Draws.Single(d => d.Kind == "selected").Content; }
    static string Texture(string player, string part)
    { return GameObject.Find("CharacterDialog").transform.Find(player).Find(part).renderer.material.mainTexture.name; }

    // SimpleAI / AIController

    [Fact]
    public void TheComputerWalksIntoAttackRangeAndAttacksThere()
    {
        var p2 = Stage(3f);
        var ai = p2.GetComponent<SimpleAI>();
        var combat = p2.GetComponent<CombatBehaviour>();
        // Until the AI reports being in range it must not have started any attack. The loop is
        // capped at 120 frames.
        for (int i = 0; i < 120 && !ai.inRange(); i++)
        {
            Assert.Equal("", combat.currentAttack());
            Engine.Step();
        }
        Assert.True(ai.inRange());
        Engine.Run(0.2f);
        // Once in range, the AI's horizontal axis is 0, so it has stopped walking.
        Assert.Equal(0, ai.GetAxis("Player 2 Horizontal"));
        Assert.Contains(combat.currentAttack(), new[] { "AttackLight", "AttackMedium", "AttackHeavy" });
    }

    [Fact]
    public void AtAFullMeterTheComputerAttacksWithTheSecondUltra()
    {
        var p2 = Stage(3f);
        var state = p2.GetComponent<State>();
        // With a full meter the AI starts the ultra within 1.5 s. The opponent loses input while
        // it runs, and the meter is spent down to 0.
        state.ultra = state.maxUltra;
        Engine.Run(1.5f);
        var combat = p2.GetComponent<CombatBehaviour>();
        Assert.True(combat.performingUltra);
        Assert.False(combat.Enemy.GetComponent<CombatBehaviour>().allowInput);
        Assert.Equal(0, state.ultra);
    }

    [Fact]
    public void TheComputerAnswersALightAttackWithABlockOrAForwardJump()
    {
        // 3.05 s lands just after the round begins, so player 1's attack arrives while the AI is
        // free to react.
        var p2 = Stage(3.05f);
        Engine.Press("Player 1 LightAttack");
        bool answered = false;
        for (int i = 0; i < 20 && !answered; i++)
        {
            Engine.Step();
            // A block or a jump both count as an answer, checked on each of up to 20 frames.
            answered = p2.GetComponent<CombatBehaviour>().block || p2.GetComponent<PlayerBehaviour>().jumpOnce;
        }
        Assert.True(answered);
    }

    [Fact]
    public void TheComputerAnswersABlockWithACrouchAttack()
    {
        var p2 = Stage(3f);
        Engine.Hold("Player 1 Block");
        bool crouched = false;
        // The loop ends once the crouching light attack starts, or after 30 frames. crouched
        // records whether crouching was seen on any frame along the way.
        for (int i = 0; i < 30 && p2.GetComponent<CombatBehaviour>().currentAttack() != "AttackCrouchLight"; i++)
        {
            Engine.Step();
            crouched |= p2.GetComponent<PlayerBehaviour>().crouching;
        }
        Assert.True(crouched);
        Assert.Equal("AttackCrouchLight", p2.GetComponent<CombatBehaviour>().currentAttack());
    }

    [Fact]
    public void AComputerPressIsOneFrameDownHeldForItsDurationAndOneFrameUpUnderItsTag()
    {
        var p2 = Stage(3f);
        var ai = p2.GetComponent<SimpleAI>();
        var combat = p2.GetComponent<CombatBehaviour>();
        // StartCoroutine runs the coroutine up to its first yield straight away, so the down state
        // is visible before any step. Queries must use the tagged name, and the bare Block is not
        // matched.
        ai.StartCoroutine(ai.pressButton("Block", 0.5f));
        Assert.True(ai.GetButtonDown("Player 2 Block"));
        Assert.False(ai.GetButton("Block"));
        int held = 0, ups = 0;
        for (int i = 0; i < 40; i++)
        {
            Engine.Step();
            Assert.False(ai.GetButtonDown("Player 2 Block"));
            if (ai.GetButtonUp("Player 2 Block")) { ups++; Assert.True(combat.block); }
            else if (ai.GetButton("Player 2 Block")) { held++; Assert.True(combat.block); }
        }
        // At 60 steps a second, 0.5 s is 30 frames, so the held count lands at 28 to 30 around the
        // down and up frames. There is exactly one up frame, block stays on through it, and it is
        // off after the 40 frames.
        Assert.InRange(held, 28, 30);
        Assert.Equal(1, ups);
        Assert.False(combat.block);
    }

    // CharacterTest

    [Fact]
    public void CharacterTestSpawnsTwoEnemiesAndTestAIRunsPlayerTwoThroughItsLoop()
    {
        Engine.LoadScene("CharacterTest");
        GameObject p1 = GameObject.Find("Player 1"), p2 = GameObject.Find("Player 2");
        // Each fighter is placed on its scene marker, and the two are linked as each other's
        // Enemy.
        Assert.Equal(GameObject.Find("Player1Position").transform.position, p1.transform.position);
        Assert.Equal(GameObject.Find("Player2Position").transform.position, p2.transform.position);
        Assert.Same(p2, p1.GetComponent<CombatBehaviour>().Enemy);
        Assert.Same(p1, p2.GetComponent<PlayerBehaviour>().Enemy);
        Assert.IsType<HumanController>(p1.GetComponent<InputController>());
        Assert.IsType<TestAI>(p2.GetComponent<InputController>());

        // From the round start (3 s): walk back, crouch, dash forward and back, light attack, jump, walk forward.
        var seen = new List<string>();
        var pb = p2.GetComponent<PlayerBehaviour>();
        // Only these four animation states are given names; any other state adds no walk, jump or
        // crouch entry that frame.
        var names = new Dictionary<int, string> { { 1, "walk forward" }, { 3, "walk back" }, { 5, "jump" }, { 7, "crouch" } };
        float x = p2.transform.position.x;
        // 8 s at 60 steps a second covers the 3 s before the round starts plus the TestAI loop
        // that follows.
        for (int i = 0; i < 8f * 60; i++)
        {
            Engine.Step();
            float dx = p2.transform.position.x - x;
            x = p2.transform.position.x;
            // A dash is named by its direction of travel. Player 2 starts at positive x, so moving
            // toward negative x is forward for it.
            if (pb.dashing) seen.Add(dx < 0 ? "dash forward" : "dash back");
            else if (names.TryGetValue(p2.GetComponent<Animations>().animationState, out var name)) seen.Add(name);
            // The current attack name is added every frame, including empty ones, which is how
            // AttackLight enters the set.
            seen.Add(p2.GetComponent<CombatBehaviour>().currentAttack());
        }
        // Every listed action must appear in the set of what was seen at least once.
        Assert.Subset(seen.ToHashSet(), new HashSet<string> { "walk back", "crouch", "dash forward", "dash back", "AttackLight", "jump" });
        // More than a dash's first tap: the 1 s walk after the landing.
        Assert.True(seen.Count(s => s == "walk forward") >= 15);
    }

    // DebugMenu

    [Fact]
    public void DebugMenuLetsPlayerOneConfirmBothSidesWhileTheChoiceStaysLocked()
    {
        Engine.LoadScene("DebugMenu");
        Engine.Step(2);
        // Player 1's stick, held for 0.3 s, moves P1 to the Trucker portrait. Player 2's Block
        // press then leaves P1's status at confirmTexture.
        Engine.Hold("Player 1 Horizontal");
        Engine.Run(0.3f);
        Engine.Release("Player 1 Horizontal");
        Engine.Press("Player 2 Block");
        Engine.Step(2);
        Assert.Equal("Trucker_bigCharacterPortrait", Texture("P1", "Portrait"));
        Assert.Equal("confirmTexture", Texture("P1", "Status"));

        // Each press of player 1's Block readies one side: the first press readies P1 and puts P2
        // on confirm, and the second readies P2.
        Engine.Press("Player 1 Block");
        Engine.Step(2);
        Assert.Equal("readyTexture", Texture("P1", "Status"));
        Assert.Equal("confirmTexture", Texture("P2", "Status"));
        Engine.Press("Player 1 Block");
        Engine.Step(2);
        Assert.Equal("readyTexture", Texture("P2", "Status"));
    }

    [Fact]
    public void AfterThePurchaseInTheConsoleMenuPlayerOneMovesInTheDebugMenu()
    {
        // IAPDetail takes the purchase only in scene 0 and is kept across loads (found before the DebugMenu's own).
        Engine.LoadScene("ConfigurableStage");
        OuyaSDK.putGameData("purchase", "1");
        Engine.Run(0.3f);
        // With the purchase taken, a single step of player 1's stick already moves P1 to the
        // Slender portrait while P2 stays on Trucker.
        Engine.LoadScene("DebugMenu");
        Engine.Step(2);
        Engine.Hold("Player 1 Horizontal");
        Engine.Step();
        Engine.Release("Player 1 Horizontal");
        Assert.Equal("Slender_bigCharacterPortrait", Texture("P1", "Portrait"));
        Assert.Equal("Trucker_bigCharacterPortrait", Texture("P2", "Portrait"));
        // After player 1's confirm (past the 0.25 s cooldown), the same stick moves the second side.
        Engine.Run(0.3f);
        Engine.Press("Player 1 Block");
        Engine.Step(2);
        Engine.Hold("Player 1 Horizontal");
        Engine.Step(2);
        // Both sides now show Slender: the stick moved P2, and P1 kept the choice it confirmed.
        Assert.Equal("Slender_bigCharacterPortrait", Texture("P1", "Portrait"));
        Assert.Equal("Slender_bigCharacterPortrait", Texture("P2", "Portrait"));
    }

    // PC menu

    [Fact]
    public void VerticalMovesTheMainMenuFocusOneStepPerDelayAndWraps()
    {
        Engine.LoadScene("MainMenu");
        Engine.Step();
        Assert.Equal("> Start <", Focus());
        // Up from Start wraps to Exit at once. The next move needs the axis held past the delay:
        // 0.48 s is too short, while 0.53 s is enough.
        Engine.Hold("Vertical", 1);
        Engine.Step();
        Assert.Equal("> Exit <", Focus());
        Engine.Run(0.48f);
        Assert.Equal("> Exit <", Focus());
        Engine.Run(0.05f);
        Assert.Equal("> Controls <", Focus());
        // Reversing the direction also waits out the delay before the focus moves back down to
        // Exit.
        Engine.Hold("Vertical", -1);
        Engine.Run(0.55f);
        Assert.Equal("> Exit <", Focus());
    }

    [Fact]
    public void StartShowsTheStageListWhoseEntriesLoadTheirStagesAndBackReturns()
    {
        Engine.LoadScene("MainMenu");
        Engine.Step();
        Select();
        Assert.Equal(new[] { "Diner", "Trailerpark", "Back" }, Labels());
        // Two Down moves reach Back, which returns to the main list with Start focused.
        Down(); Down();
        Select();
        Assert.Equal(new[] { "Start", "Controls", "Exit" }, Labels());
        Assert.Equal("> Start <", Focus());
        // Selecting Start again reopens the stage list with Diner focused. Selecting Diner loads
        // its stage one step later.
        Select();
        Assert.Equal("> Diner <", Focus());
        Select();
        Engine.Step();
        Assert.Equal("Dinerstage_PC", Engine.LoadedScene);

        Engine.LoadScene("MainMenu");
        Engine.Step();
        Select();
        // One Down from Diner focuses Trailerpark.
        Down();
        Select();
        Engine.Step();
        Assert.Equal("Trailerstage_PC", Engine.LoadedScene);
    }

    [Fact]
    public void ControlsShowsAndHidesThePictureAndExitQuits()
    {
        Engine.LoadScene("MainMenu");
        Engine.Step();
        Down();
        // Each Select on Controls flips the picture, so it shows first and is hidden second.
        foreach (bool shown in new[] { true, false })
        {
            Select();
            Assert.Equal(shown, Engine.Draws.Any(d => d.Kind == "texture" && d.Content == "Controllstexture"));
        }
        // One more Down from Controls focuses Exit, and selecting it sets the engine's quit
        // request.
        Down();
        Assert.Equal("> Exit <", Focus());
        Select();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ButtonauswahlStepsAndWrapsItsGridAtMostFourTimesASecond()
    {
        Engine.LoadScene("MainMenu");
        Engine.Step();
        // Grid labels count from 1 while selGridInt counts from 0, so Up from the first cell wraps
        // to Grid 4, index 3.
        Assert.Equal("Grid 1", Grid());
        Engine.Hold("Vertical", 1);
        Engine.Step();
        Assert.Equal("Grid 4", Grid());
        var grid = Find<Buttonauswahl>("MainMenu");
        var steps = new List<int>();
        Engine.Hold("Vertical", -1);
        for (int i = 0; i < 60; i++)
        {
            Engine.Step();
            // Records each change of selGridInt, starting from index 3. Over 60 frames (1 s),
            // holding down steps 0, 1, 2 and at most one more, which is at most four steps a
            // second.
            if (grid.selGridInt != (steps.Count > 0 ? steps[^1] : 3)) steps.Add(grid.selGridInt);
        }
        Assert.Equal(new[] { 0, 1, 2 }, steps.Take(3));
        Assert.InRange(steps.Count, 3, 4);
    }

    // helpers

    [Fact]
    public void TheSceneHelpersDoTheirSmallJobs()
    {
        // Editor markers on a stage: spawn points, the camera's look target, each fighter's look and move points.
        Engine.LoadScene("Dinerstage_PC");
        // The gizmo set must contain at least these five markers.
        var gizmos = Engine.DrawGizmos().Select(d => d.Kind + " " + d.Content).ToList();
        Assert.Subset(gizmos.ToHashSet(), new HashSet<string> { "gizmo wire sphere radius 0.2 at (-3.00, 0.00, 0.00)",
            "gizmo wire sphere radius 0.2 at (3.00, 0.00, 0.00)", "gizmo sphere radius 0.25 at (0.00, 1.00, 0.00)",
            "gizmo wire sphere radius 0.25 at (-3.00, 1.50, 0.00)", "gizmo wire sphere radius 0.25 at (-1.50, 1.80, -4.00)" });
        Engine.Run(0.1f);
        Assert.True(GameObject.Find("RoundMusic"));

        // Back on the menu: the round music goes, the screen size is set, the background truck drives its path.
        Engine.LoadScene("ConfigurableStage");
        Engine.Step();
        Assert.False(GameObject.Find("RoundMusic"));
        Assert.Contains("Killed the roundmusic from previous round", Engine.TakeLog());
        Assert.Equal(1600, Screen.width);
        Assert.Equal(900, Screen.height);
        // A line gizmo starts at the truck's starting point, (-8, 0, 5).
        Assert.Contains("gizmo line line to (0.00, 0.00, 6.00) from at (-8.00, 0.00, 5.00)",
            Engine.DrawGizmos().Select(d => d.Kind + " " + d.Content));
        var truck = GameObject.Find("BackgroundTruck").transform;
        Vector3 end = new Vector3(8, 0, 5);
        int frames = 0;
        // Counts frames until the truck reaches (8, 0, 5), capped just past 10 s. Arrival must
        // fall between 7 and 10 s, with two frames of slack at each end.
        for (; frames < 10.1f * 60 && Vector3.Distance(truck.position, end) > 0.01f; frames++) Engine.Step();
        Assert.InRange(frames, 7 * 60 - 2, 10 * 60 + 2);
        // The truck then stays at the end for less than 3.1 s before moving off again, so its x
        // drops below 8.
        for (frames = 0; frames < 3.1f * 60 && Vector3.Distance(truck.position, end) < 0.01f; frames++) Engine.Step();
        Assert.True(truck.position.x < 8);

        GameObjectExtensions.SetActive(truck.gameObject, false);
        Assert.False(truck.gameObject.activeSelf);
        // For the inputs (5, 0), normal gives back its first argument unchanged.
        Assert.Equal(5f, MathUtils.normal(5f, 0f));
    }
}
