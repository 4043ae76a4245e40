/*
 * Drives whole fights on the stage scene through Engine's scripted input (Hold, Press, Release),
 * time stepping (Step, Run) and recorders for sounds, effects, log lines and GUI draws. Each test
 * then checks positions, facing, health, meters, animation states, camera and HUD. Most tests
 * begin with Fight, so their timings count from a fight already past its start delay. TakeSounds,
 * TakeEffects and TakeLog drain what was recorded, so each check sees only events since the
 * previous take.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Engine;

// A fight on Dinerstage_PC, mostly between two humans (no random AI choices).
public class FightTests : GameTest
{
    /// <summary>
    /// Fighters and camera are looked up by name on every use, not kept between calls.
    /// </summary>
    static GameObject P1 => GameObject.Find("Player 1");
    static GameObject P2 => GameObject.Find("Player 2");
    static GameObject Cam => GameObject.Find("Main Camera");
    static State S(GameObject g) => g.GetComponent<State>();
    static float X(GameObject g) => g.transform.position.x;
    /// <summary>
    /// Gives +1 when the fighter's local right points along world +x and -1 when it is turned
    /// around. Checks compare against ±0.99.
    /// </summary>
    static float Facing(GameObject g) => g.transform.TransformDirection(Vector3.right).x;
    /// <summary>
    /// Each HUD bar part is a child of HealthBarP1 or HealthBarP2. Its material's _VClip float is
    /// the filled share, 0 for empty and 1 for full.
    /// </summary>
    static Material Bar(int player, string part) => GameObject.Find("HealthBarP" + player).transform.Find(part).renderer.material;
    static bool Shown(int player, string part) => GameObject.Find("HealthBarP" + player).transform.Find(part).renderer.enabled;
    // The one bar texture drawn in the last frame at that height (health bars 50-52 px, meters 22 px).
    static Rect R(string texture, int height) => Draws.Single(d => d.Content == texture && Mathf.RoundToInt(d.Rect.height) == height).Rect;

    // Loads the stage with two humans, runs past the 3 s start and puts the fighters at x1 and x2.
    static void Fight(float x1 = -3, float x2 = 3)
    {
        // 3.1 s is just past the 3 s start during which input is ignored.
        StartTwoHumanFight(3.1f);
        P1.transform.position = new Vector3(x1, 0, 0);
        P2.transform.position = new Vector3(x2, 0, 0);
        // One step lets the new positions take effect before the sounds and effects recorded so
        // far are discarded, so every test starts with empty recorders.
        Step();
        TakeSounds(); TakeEffects();
    }

    /// <summary>
    /// Each pass taps Player 1's horizontal axis for a single frame, then leaves it released for
    /// three frames. After the second tap, 0.25 s lets the dash finish.
    /// </summary>
    static void DoubleTap(float value)
    {
        for (int i = 0; i < 2; i++) { Hold("Player 1 Horizontal", value); Step(); Release("Player 1 Horizontal"); Step(3); }
        Run(0.25f);
    }

    [Fact]
    public void StageStartSpawnsFightersPlaysIntrosAndBannersAndTakesNoInputFor3s()
    {
        // Loads the scene directly rather than through Fight, so the start sequence runs from zero
        // and Player 2 is driven by SimpleAI.
        LoadScene("Dinerstage_PC");
        GameObject p1 = P1, p2 = P2;
        Assert.Equal(new[] { "Player 1", "Player 2" }, new[] { p1.tag, p2.tag });
        Assert.Equal((new Vector3(-3, 0, 0), new Vector3(3, 0, 0)), (p1.transform.position, p2.transform.position));
        // Player 1 stands on the left facing +x with inverse set, and Player 2 faces -x. Both
        // meters start at 0.
        Assert.True(Facing(p1) > 0.99f && Facing(p2) < -0.99f && S(p1).inverse && !S(p2).inverse);
        Assert.Equal(0, S(p1).ultra + S(p2).ultra);
        Assert.True(p1.GetComponent<InputController>() is HumanController && p2.GetComponent<InputController>() is SimpleAI);

        // The life bar fills during the intro: still empty at 0.15 s and full by 0.4 s.
        Run(0.15f);
        Assert.Equal(0, Bar(1, "LifeBar").GetFloat("_VClip"));
        Run(0.25f);
        Assert.Equal(1, Bar(1, "LifeBar").GetFloat("_VClip"));
        // The intros are staggered: Trucker plays its inverse intro while Slender idles, and by
        // 1.3 s the roles have swapped.
        Assert.Equal(("Anim_Trucker_animIntroInverse", "Anim_Slender_animIdle"), (Playing(p1), Playing(p2)));
        var banners = new[] { "Ready", "Set", "Fight", "Round1" }.Select(n => GameObject.Find(n).guiTexture).ToArray();
        Assert.All(banners, b => Assert.True(b.enabled));
        Run(0.9f);
        Assert.Equal(("Anim_Trucker_animIdleInverse", "Anim_Slender_animIntro"), (Playing(p1), Playing(p2)));

        // Input is held from 1.3 s onward. At 3.0 s the fighter is still at -3 with no attack,
        // because the start ignores input, and the banners are hidden. 0.1 s later the held walk
        // has moved him past -2.8.
        Hold("Player 1 Horizontal", 1);
        Press("Player 1 LightAttack");
        Run(1.7f);
        Assert.Equal(-3, X(p1));
        Assert.Equal("", p1.GetComponent<CombatBehaviour>().currentAttack());
        Assert.All(banners, b => Assert.False(b.enabled));
        Run(0.1f);
        Assert.True(X(p1) > -2.8f);
    }

    [Fact]
    public void WalkForwardAtSpeedBackAt30PercentAndKeepTheDistance()
    {
        // Forward walking covers about 6 units per second, so 0.5 s takes Player 1 from -3 to
        // about 0. Walking back at 30% covers 1.8 per second, so 0.5 s gives 0.9 back, to about
        // -0.9.
        Fight();
        Hold("Player 1 Horizontal", 1);
        Run(0.5f);
        Assert.InRange(X(P1), -0.05f, 0.05f);
        Hold("Player 1 Horizontal", -1);
        Run(0.5f);
        Assert.InRange(X(P1), -0.95f, -0.85f);
        // A full second forward would carry him far past Player 2 at 3. Instead he stops with
        // about 1.45 between them.
        Hold("Player 1 Horizontal", 1);
        Run(1f);
        Assert.InRange(X(P2) - X(P1), 1.4f, 1.5f);
        Release("Player 1 Horizontal");

        // Placed only 0.6 apart, the two are pushed apart to at least 0.8 within 0.3 s.
        P1.transform.position = new Vector3(-0.3f, 0, 0);
        P2.transform.position = new Vector3(0.3f, 0, 0);
        Run(0.3f);
        Assert.True(X(P2) - X(P1) >= 0.8f);
    }

    [Fact]
    public void DoubleTapDashesButNotOntoTheEnemyNorIntoAWall()
    {
        // A back dash from -3 ends near -5.5, about 2.5 back, and a forward dash returns him to
        // about -3.
        Fight();
        DoubleTap(-1);
        Assert.InRange(X(P1), -5.55f, -5.45f);
        DoubleTap(1);
        Assert.InRange(X(P1), -3.05f, -2.9f);
        // From 0, a 2.5 forward dash would land within 0.5 of Player 2 at 3, so Player 1 moves at
        // most 0.3.
        P1.transform.position = Vector3.zero;
        DoubleTap(1);
        Assert.InRange(X(P1), 0, 0.3f);
        // At -9, a back dash toward the wall also moves him at most 0.3.
        P1.transform.position = new Vector3(-9, 0, 0);
        DoubleTap(-1);
        Assert.InRange(X(P1), -9.3f, -9);
    }

    [Fact]
    public void UpJumpsAndLandsWithShakeDustAndSound()
    {
        Fight();
        // Up gives a jump about 1.4 to 1.7 high after 0.4 s, with the swoosh sound but no camera
        // shake yet.
        Press("Player 1 Vertical");
        Run(0.4f);
        Assert.InRange(P1.transform.position.y, 1.4f, 1.7f);
        Assert.Contains("jumpSwoosh @ Audio: jumpSwoosh", TakeSounds());
        TakeEffects();
        Assert.Null(Cam.GetComponent<iTween>());
        Run(0.4f);
        // Steps until the fighter is back on the ground, for at most 60 frames. Landing adds an
        // iTween shake to the camera, one landing particle burst and a footstep.
        for (int i = 0; i < 60 && P1.transform.position.y > 1e-4f; i++) Step();
        Assert.Equal(0, P1.transform.position.y, 3);
        Assert.NotNull(Cam.GetComponent<iTween>());
        Assert.Contains(TakeEffects(), e => e.StartsWith("particles landing emit 1"));
        Assert.Contains("footstep @ Audio: footstep", TakeSounds());
    }

    [Fact]
    public void UpWithASidewaysPushNearTheWallDoesNotJumpStraightUp()
    {
        // Up together with a push toward the wall at -9.5 leaves the fighter on the ground after
        // 0.4 s.
        Fight(-9.5f, 3);
        Hold("Player 1 Vertical", 1); Hold("Player 1 Horizontal", -1);
        Run(0.4f);
        Assert.Equal(0, P1.transform.position.y, 3);
    }

    [Fact]
    public void ForwardJumpPassesTheEnemyOverJumpTimeAndBothTurn()
    {
        // Player 1 jumps from -3 over Player 2 at 0. The jump covers 5 units in 2 s, so after 1 s
        // he is near -0.5 with his Body about 5 high, and after 2 s he has landed at 2.
        Fight(-3, 0);
        Press("Player 1 Horizontal"); Press("Player 1 Vertical"); Step();
        Run(1f);
        Assert.InRange(X(P1), -0.6f, -0.4f);
        Assert.InRange(P1.transform.Find("Body").position.y, 4.9f, 5.01f);
        Run(1f);
        Assert.InRange(X(P1), 1.99f, 2.01f);
        Assert.Equal(0, P1.transform.Find("Body").position.y, 2);
        // Having landed past each other, both fighters turn: the inverse flags and facing swap
        // sides.
        Assert.True(!S(P1).inverse && S(P2).inverse && Facing(P1) < -0.99f && Facing(P2) > 0.99f);
    }

    [Fact]
    public void TheScreenEdgeHoldsAFighter()
    {
        // A 360 px wide screen makes the camera's left edge the limit before the wall. The
        // expected stop is the viewport's left world x at the fighters' depth plus the fighter's
        // margin.
        Screen.width = 360;
        Fight();
        Hold("Player 1 Horizontal", -1);
        Run(1f);
        var cam = Camera.main;
        float edge = cam.ViewportToWorldPoint(new Vector3(0, 0, -cam.transform.position.z)).x + P1.GetComponent<PlayerBehaviour>().margin;
        Assert.InRange(X(P1), edge - 0.05f, edge + 0.05f);
    }

    [Fact]
    public void EdgeTriggerSeesTheHitboxAndHoldsAFighterPressingAway()
    {
        Fight(-9.5f, 3);
        var walker = P1.GetComponent<PlayerBehaviour>();
        Hold("Player 1 Horizontal", -1);
        Run(1.5f);
        // The Hitbox (half width 0.45) meets the trigger (from x -10.7) at x -10.25; the wall is at -11.7.
        Assert.InRange(X(P1), -10.35f, -10.2f);
        // While the trigger holds him, neither a back dash nor a push back is possible. Walking
        // away for 0.5 s makes both possible again.
        Assert.False(walker.dashBackPossible || P1.GetComponent<CombatBehaviour>().pushBackPossible);
        Hold("Player 1 Horizontal", 1);
        Run(0.5f);
        Assert.True(walker.dashBackPossible && P1.GetComponent<CombatBehaviour>().pushBackPossible);
    }

    [Fact]
    public void EdgeTriggerPinsOnlyHitboxesAndReleasesAFighterItLetsGo()
    {
        Fight(-9.5f, 3);
        var walker = P1.GetComponent<PlayerBehaviour>();
        // A bare CharacterController placed inside the trigger is not a fighter's hitbox.
        var cart = new GameObject("Cart");
        cart.AddComponent<CharacterController>();
        cart.transform.position = new Vector3(-11.3f, 0, 0);
        Run(0.1f);
        Assert.DoesNotContain(TakeLog(), l => l.StartsWith("error"));   // the cart is not pinned
        Hold("Player 1 Horizontal", -1);
        Run(1.5f);
        cart.transform.position = new Vector3(0, 10, 0);
        Step();
        Assert.False(walker.dashBackPossible);   // the cart leaving does not release the fighter still inside
        P2.transform.position = new Vector3(-11.3f, 0, 0);
        Step();
        Hold("Player 1 Horizontal", 1);
        Run(0.5f);
        Assert.True(walker.dashBackPossible);   // the second fighter's entry released the first
    }

    [Fact]
    public void MediumHitCostsHealthFillsMetersFreezesClipsPushesAndShowsEffects()
    {
        // The fighters are 1.4 apart so the medium attack reaches. At 0.25 s no damage has landed
        // yet. By 0.35 s Player 2 has lost 30 (300 to 270), the attacker has gained 12 meter and
        // the defender 20.
        Fight(-0.7f, 0.7f);
        Press("Player 1 MediumAttack");
        Run(0.25f);
        Assert.Equal(300, S(P2).health);
        Run(0.1f);
        Assert.Equal((270f, 12f, 20f), (S(P2).health, S(P1).ultra, S(P2).ultra));
        // On contact the attacker's clip is frozen at speed 0, and it runs at 1 again within 0.2
        // s.
        var clip = P1.transform.Find("Body").animation["Anim_Trucker_AttackMedium"];
        Assert.Equal(0, clip.speed);
        Assert.NotNull(Cam.GetComponent<iTween>());
        var effects = TakeEffects();
        Assert.Contains(effects, e => e.StartsWith("particles ParticleMediumAttack play"));
        Assert.Contains(effects, e => e.StartsWith("particles ParticleBloodLeft play"));
        Assert.Contains("hitSound @ Audio: hitSound", TakeSounds());
        Run(0.2f);
        Assert.Equal(1, clip.speed);
        Assert.Contains(TakeSounds(), s => s.StartsWith("getHitSound"));
        // The hit pushes Player 2 from 0.7 to about 0.8.
        Run(0.5f);
        Assert.InRange(X(P2), 0.78f, 0.81f);
    }

    [Fact]
    public void AHitFromAFighterWithoutTheAttackStatesStillPushesTheEnemy()
    {
        Fight(-0.7f, 0.7f);
        // Gives the attacker a characterName without matching attack states. The same push of
        // Player 2 is still expected.
        P1.GetComponent<CombatBehaviour>().characterName = "Stranger";
        Press("Player 1 MediumAttack");
        Run(1.05f);
        Assert.InRange(X(P2), 0.78f, 0.81f);
    }

    [Fact]
    public void DownCrouchesAndACrouchAttackHits()
    {
        // Down with forward held makes Player 1 crouch (animationState 7) without walking. The
        // crouch light attack leaves him at -0.7, costs Player 2 10 health, and fills 6 and 10
        // meter.
        Fight(-0.7f, 0.7f);
        Hold("Player 1 Vertical", -1); Hold("Player 1 Horizontal", 1);
        Step();
        Assert.True(P1.GetComponent<PlayerBehaviour>().crouching && P1.GetComponent<Animations>().animationState == 7);
        Press("Player 1 AttackCrouchLight");
        Run(0.25f);
        Assert.Equal(-0.7f, X(P1), 3);
        Assert.Equal((290f, 6f, 10f), (S(P2).health, S(P1).ultra, S(P2).ultra));
    }

    [Fact]
    public void BlockAndCrouchBlockTurnHitsIntoBlockReactionsYetShake()
    {
        // Player 2 holds block, so the light hit becomes block reaction state 8. It brings the
        // blockHit sound and block particles, and still shakes the camera and swings the Lamp.
        Fight(-0.7f, 0.7f);
        Hold("Player 2 Block");
        Step();
        Press("Player 1 LightAttack");
        Run(0.25f);
        Assert.Equal(8, P2.GetComponent<Animations>().animationState);
        Assert.Contains("blockHit @ Audio: blockHit", TakeSounds());
        Assert.Contains(TakeEffects(), e => e.StartsWith("particles ParticleBlockHit_left emit 1"));
        Assert.NotNull(Cam.GetComponent<iTween>());
        Assert.NotEqual(Vector3.zero, GameObject.Find("Lamp").transform.localEulerAngles);

        Release("Player 2 Block");
        // 1 s lets the first exchange finish before both crouch. Crouch blocking gives state 9,
        // costs no health and gives no meter to either side.
        Run(1f);
        Hold("Player 2 Vertical", -1); Hold("Player 1 Vertical", -1);
        Step();
        Hold("Player 2 AttackCrouchBlock");
        Step();
        Press("Player 1 AttackCrouchLight");
        Run(0.25f);
        Assert.Equal(9, P2.GetComponent<Animations>().animationState);
        Assert.Contains("blockHit @ Audio: blockHit", TakeSounds());
        Assert.Equal((300f, 0f, 0f), (S(P2).health, S(P1).ultra, S(P2).ultra));
    }

    [Fact]
    public void OneAttackAtATimeUntilItsClipEnds()
    {
        // A medium attack pressed 0.5 s into the light attack is dropped rather than queued. After
        // another 0.55 s the light clip has ended and nothing plays, and only a fresh press starts
        // the medium.
        Fight();
        var combat = P1.GetComponent<CombatBehaviour>();
        Press("Player 1 LightAttack");
        Run(0.5f);
        Press("Player 1 MediumAttack");
        Step();
        Assert.Equal("AttackLight", combat.currentAttack());
        Run(0.55f);
        Assert.Equal("", combat.currentAttack());
        Press("Player 1 MediumAttack");
        Step();
        Assert.Equal("AttackMedium", combat.currentAttack());
    }

    [Fact]
    public void HealthBarsFollowHealthMeterScoreAndFullMeter()
    {
        // _VClip is the filled share: 150 of 300 health gives 0.5, and 65 meter gives 0.25. A
        // score of 1 shows only Player 1's first win marker.
        Fight();
        var game = GameControllerScript.GetInstance().GetComponent<GameControllerScript>();
        S(P2).health = 150;
        S(P1).ultra = 65;
        game.P1Score = 1;
        Step();
        Assert.Equal(0.5f, Bar(2, "LifeBar").GetFloat("_VClip"));
        Assert.Equal(0.25f, Bar(1, "UltraBar").GetFloat("_VClip"));
        Assert.True(Shown(1, "Win1") && !Shown(1, "Win2") && !Shown(2, "Win1"));
        Assert.Same(S(P1).portrait, Bar(1, "Portrait").mainTexture);
        // A full meter swaps Player 1's portrait to the ultra2 texture, and a score of 2 shows the
        // second marker.
        S(P1).ultra = S(P1).maxUltra;
        game.P1Score = 2;
        Step();
        Assert.True(Shown(1, "Win2"));
        Assert.Same(S(P1).ultra2, Bar(1, "Portrait").mainTexture);
    }

    [Fact]
    public void DrawnBarsFollowHealthAndMeterInBothPresets()
    {
        // Health 150 and 75 are a half and a quarter of 300, and meters 130 and 65 are a half and
        // a quarter in the same way. Each preset scales the 575 px health and 534 px meter widths
        // by its own factor: 0.41 or 0.415 windowed, 0.62 full screen. For example, Player 1's
        // windowed health fill is 575 × 0.5 × 0.41 ≈ 117.9 px wide.
        Fight();
        S(P1).health = 150; S(P2).health = 75;
        S(P1).ultra = 130; S(P2).ultra = 65;
        foreach (bool full in new[] { false, true })
        {
            if (full) { Cam.GetComponent<Healthbarscript>().FullScreenRes(); Cam.GetComponent<UltraBar>().FullScreenRes(); }
            Step();
            float health = full ? 0.62f : 0.41f, meter = full ? 0.62f : 0.415f;
            Assert.Equal(575 * 0.5f * health, R("P1FGTexture", 52).width, 2);
            // Player 2's bars drain to the right: the fill starts after the empty share.
            Assert.Equal(575 * 0.75f * health, R("P2FGTexture", 50).x - R("P2BGTexture", 52).x, 2);
            Assert.Equal(534 * 0.5f * meter, R("P1FGTexture", 22).width, 2);
            Assert.Equal(534 * 0.75f * meter, R("P2FGTexture", 22).x - R("P2BGTexture", 22).x, 2);
        }
    }

    [Fact]
    public void CameraFramesBothAndPullsBackAsTheyPart()
    {
        Fight();
        var cam = Cam.transform;
        Hold("Player 1 Horizontal", -1);
        Run(1f);
        // Start width 9 (fighters 6 apart plus margins) at z -10; the camera lags a frame.
        float w = X(P2) - X(P1) + 3;
        // The camera keeps to the fighters' midpoint, and its z scales with the framed width.
        // Backing 1.8 to -4.8 gives w = 7.8 + 3 = 10.8 and z ≈ -12.
        Assert.InRange(cam.position.x - (X(P1) + X(P2)) / 2, -0.02f, 0.02f);
        Assert.InRange(cam.position.z + 10 * w / 9, -0.05f, 0.05f);
    }

    [Fact]
    public void BlobShadowFollowsAndShrinksWithHeight()
    {
        // On the ground the shadow sits under the fighter at scale 1. In the air it is scaled by 1
        // over the height and held at y 0.01.
        Fight();
        var shadow = GameObject.Find("BlobShadowP1").transform;
        Hold("Player 1 Horizontal", 1);
        Run(0.3f);
        Release("Player 1 Horizontal"); Step();
        Assert.Equal((X(P1), 1f), (shadow.position.x, shadow.localScale.x));
        Press("Player 1 Vertical");
        Run(0.4f);
        Assert.Equal(1 / P1.transform.position.y, shadow.localScale.x, 2);
        Assert.Equal(0.01f, shadow.position.y, 3);
    }

    [Fact]
    public void AFootSetDownWhileWalkingRaisesDustAndAFootstep()
    {
        Fight();
        var foot = P1.transform.Find("AttackBoxLeftFoot");
        // No limb is animated here: the test lifts and sets down the foot as the walk clip would.
        void Tread() { foot.localPosition += Vector3.up; Step(); foot.localPosition -= Vector3.up; Step(); }
        // Setting the foot down while standing raises nothing. While walking it emits 3 dust
        // particles and plays a footstep.
        Tread();
        Assert.Empty(TakeEffects());
        Hold("Player 1 Horizontal", 1);
        Step();
        Tread();
        Assert.Contains(TakeEffects(), e => e.StartsWith("particles particle emit 3"));
        Assert.Contains("footstep @ Audio: footstep", TakeSounds());
    }

    [Fact]
    public void PropClipPingPongsSmokeGoesAndRoundMusicLoopsOnce()
    {
        // With clamp on and speed 0.5, the Mechanic prop's clip plays at half speed. The round
        // music starts looping once the stage loads.
        LoadScene("Dinerstage_PC");
        var prop = Find<AnimationSpeed>("Mechanic");
        prop.clamp = true;
        prop.animationSpeed = 0.5f;
        Find<ParticleSystem>("Smoke").startDelay = 0.5f;
        Run(1f);
        var state = prop.AnimationComponent[prop.animationName];
        Assert.Equal(0.5f, state.speed);
        Assert.Equal(0.7f, state.time, 1);
        Assert.Contains("roundMusic (loop) @ RoundMusic", TakeSounds());
        // The smoke, started with a 0.5 s delay, still exists at 2.4 s and is gone by 2.6 s.
        Run(1.4f);
        Assert.True(GameObject.Find("Smoke"));
        Run(0.2f);
        Assert.False(GameObject.Find("Smoke"));

        // Reloading the stage keeps the same RoundMusic object, still playing and looped, and
        // records no new roundMusic start.
        var music = GameObject.Find("RoundMusic");
        LoadScene("Dinerstage_PC");
        Run(0.5f);
        Assert.Same(music, GameObject.Find("RoundMusic"));
        Assert.True(music.audio.isPlaying && music.audio.loop);
        Assert.DoesNotContain(TakeSounds(), s => s.StartsWith("roundMusic"));
    }
}
