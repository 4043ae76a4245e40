// Ultras: the second ultra's cutscene, dash and repeated hits, the first ultra's dash and hand
// touch, and the meter each needs. Both fighters human (as the menu sets up multiplayer), so nothing random acts.
using UnityEngine;
using Xunit;

public class UltraTests : GameTest
{
    GameObject p1, p2;
    State s1, s2;
    CombatBehaviour c1, c2;

    void StartFight()
    {
        StartTwoHumanFight();
        p1 = GameObject.Find("Player 1"); p2 = GameObject.Find("Player 2");
        s1 = p1.GetComponent<State>(); s2 = p2.GetComponent<State>();
        c1 = p1.GetComponent<CombatBehaviour>(); c2 = p2.GetComponent<CombatBehaviour>();
    }

    static int AnimState(GameObject g) => g.GetComponent<Animations>().animationState;

    [Fact]
    public void Ultra2FromAFullMeterLandsRepeatedHitsAndTheEnemyGetsUp()
    {
        StartFight();
        var camera = Find<CameraBehaviour>("Main Camera");
        s1.ultra = s1.maxUltra;
        Engine.Press("Player 1 Ultra2Attack");
        Engine.Step();
        Assert.True(Find<CameraTextScript>("CameraText").ultraAttackBanner.guiTexture.enabled);
        Assert.False(c1.allowInput);
        Assert.False(c2.allowInput);

        Engine.Run(0.7f);   // after the voice: the whole meter spent, the camera on the cutscene path, the taunt
        Assert.Equal(0, s1.ultra);
        Assert.True(camera.cutscene);
        Assert.Equal(13, AnimState(p1));

        Engine.Run(2.1f);   // taunt, pause and dash done: at the enemy's SnapPoint2, startUltraAttack2 run
        Assert.Equal(p2.transform.Find("SnapPoint2").position.x, p1.transform.position.x, 2);
        Assert.False(p2.transform.Find("Hitbox").collider.enabled);
        Assert.Equal(c2.animUltra1GetsHit.name + "Inverse", Playing(p2));

        Engine.Run(4.2f);   // hits until 2 s before the clip ends, the death check, then the get-up
        Assert.InRange(s2.health, 1, s2.maxHealth - 2 * s1.ultra2Attack);
        Assert.Equal(16, AnimState(p2));
        Assert.True(c2.getsUp);
        Assert.Equal(0, GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score);
    }

    [Fact]
    public void Ultra2KnocksOutAnEnemyWithLowHealth()
    {
        StartFight();
        s1.ultra = s1.maxUltra;
        s2.health = 2 * s1.ultra2Attack;
        Engine.Press("Player 1 Ultra2Attack");
        Engine.Run(4.2f);   // the second hit knocks out
        Assert.Equal(4, AnimState(p2));
        Engine.Run(3f);
        Assert.True(s2.health <= 0, "health " + s2.health);
        Assert.False(c2.getsUp);
        Assert.True(p1.GetComponent<PlayerBehaviour>().won);
        Assert.Equal(1, GameObject.Find("GameStateStuff").GetComponent<GameControllerScript>().P1Score);
    }

    [Fact]
    public void Ultra1FromHalfAMeterSpendsHalfAndHitsWhereTheDashEnds()
    {
        StartFight();
        s1.ultra = s1.maxUltra * 3 / 4;
        Engine.Press("Player 1 Ultra1Attack");
        Engine.Run(0.7f);
        Assert.Equal(s1.maxUltra / 4, s1.ultra);
        Assert.Equal(12, AnimState(p1));   // running at the enemy
        Assert.True(c1.performingUltra);

        Engine.Run(1f);
        Assert.Equal(p2.transform.Find("SnapPoint").position.x, p1.transform.position.x, 2);
        Assert.Equal("AttackUltra", c1.currentAttack());
        Assert.Equal(s2.maxHealth - s1.ultra1Attack, s2.health);
        Assert.Equal(6, AnimState(p2));
    }

    [Fact]
    public void NeitherUltraStartsWithTooLittleMeter()
    {
        StartFight();
        s1.ultra = s1.maxUltra - 1;
        Engine.Press("Player 1 Ultra2Attack");
        Engine.Run(1f);
        Assert.Equal(s1.maxUltra - 1, s1.ultra);
        Assert.False(c1.performingUltra);
        Assert.False(Find<CameraBehaviour>("Main Camera").cutscene);
        Assert.False(Find<CameraTextScript>("CameraText").ultraAttackBanner.guiTexture.enabled);

        s1.ultra = s1.maxUltra / 2 - 1;
        Engine.Press("Player 1 Ultra1Attack");
        Engine.Run(1.5f);
        Assert.Equal(s1.maxUltra / 2 - 1, s1.ultra);
        Assert.False(c1.performingUltra);
        Assert.Equal(-3, p1.transform.position.x, 2);
        Assert.Equal(s2.maxHealth, s2.health);
    }

    [Fact]
    public void Ultra2AnnouncesTheCharacterChosenInTheMenu()
    {
        Engine.LoadScene("Dinerstage_PC");
        var level = Find<Level>("Level");
        Assert.NotEqual(level.player1Character, level.player2Character);
        LevelSetup.p1_prefab = LevelSetup.p2_prefab = level.player1Character;   // as the menu sets two of the same
        LevelSetup.m_multiplayer = true;
        Engine.LoadScene("Dinerstage_PC");
        Engine.Run(3.2f);
        var s2 = GameObject.Find("Player 2").GetComponent<State>();
        s2.ultra = s2.maxUltra;
        Engine.TakeSounds();
        Engine.Press("Player 2 Ultra2Attack");
        Engine.Step();
        Assert.Contains(Engine.TakeSounds(), s => s.StartsWith("ultraAnnounce" + LevelSetup.p2_prefab.name + " "));
    }
}
