/*
 * Drives the console menu scene through scripted input. Each test checks dialogs found by their
 * (Clone) names, which item is highlighted, the textures shown, menu sounds, loaded scenes and the
 * quit flag. Navigation on each dialog is paced by a 0.25 s cooldown, so Nudge and Tap wait before
 * the next input. Several tests compare object references to tell whether a main menu was kept or
 * built anew. Purchase state comes from the "purchase" game data entry as read through IAPDetail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The console menu (scene 0): main menu, quit confirmation, character and stage choice, loading, full-game lock.
public class MenuTests : GameTest
{
    /// <summary>
    /// Instantiated dialogs carry Unity's "(Clone)" suffix in their names.
    /// </summary>
    const string MainMenu = "GameTypeDialog(Clone)", Confirm = "ConfirmDialog(Clone)";

    // Loads the menu and lets the dialogs' first frames count their cooldown down from 0.
    static void Open() { Engine.LoadScene("ConfigurableStage"); Engine.Run(0.1f); }

    /// <summary>
    /// 0.1 s after a press lets the dialog act on it.
    /// </summary>
    static void Tap(string button) { Engine.Press(button); Engine.Run(0.1f); }

    // One frame of the axis, then past the 0.25 s cooldown.
    static void Nudge(string axis, float value)
    {
        Engine.Hold(axis, value);
        Engine.Step();
        Engine.Release(axis);
        Engine.Run(0.3f);
    }

    // Indices of the dialog's items that show their highlight texture.
    static int[] Lit(string dialog) =>
        GameObject.Find(dialog).GetComponentsInChildren<HighlightTextureItem>()
            .Select((item, i) => item.renderer.material.mainTexture == item.highlightTexture ? i : -1).Where(i => i >= 0).ToArray();

    static Texture Shown(GameObject dialog, string player, string part) =>
        dialog.transform.FindChild(player).FindChild(part).renderer.material.mainTexture;

    /// <summary>
    /// The portrait item currently selected by that player, 0 or 1.
    /// </summary>
    static PortraitItem Item(GameObject dialog, int player) => (PortraitItem)dialog.GetComponent<CharacterDialog>().selection(player);

    static IAPDetail Store => Find<IAPDetail>("OuyaGameObject");

    /// <summary>
    /// Counts the menu's navigation sound in what was recorded, draining the recorder.
    /// </summary>
    static int MenuSounds() => Engine.TakeSounds().Count(s => s == "clip @ Menu");

    [Fact]
    public void VerticalMovesTheMainMenuHighlightOneStepPerCooldownWithTheMenuSound()
    {
        // Holding down moves the highlight to 1 at once with one sound. It is still on 1 after 0.2
        // s and reaches 2 at 0.3 s, so a held axis steps once per cooldown. Holding up goes back
        // to 1, the second sound.
        Open();
        Engine.TakeSounds();
        Engine.Hold("Player 1 Vertical", -1);
        Engine.Step();
        Assert.Equal(new[] { 1 }, Lit(MainMenu));
        Assert.Equal(1, MenuSounds());
        Engine.Run(0.2f);
        Assert.Equal(new[] { 1 }, Lit(MainMenu));
        Engine.Run(0.1f);
        Assert.Equal(new[] { 2 }, Lit(MainMenu));
        Engine.Hold("Player 1 Vertical", 1);
        Engine.Run(0.3f);
        Assert.Equal(new[] { 1 }, Lit(MainMenu));
        Assert.Equal(2, MenuSounds());
    }

    [Fact]
    public void ControlsAndCreditsOpenOverTheFrozenMainMenuAndBackClosesThem()
    {
        // Two nudges down reach item 2, which opens ControlsDialog. Nudging while it is open
        // leaves the main menu on 2.
        Open();
        var menu = GameObject.Find(MainMenu);
        Nudge("Player 1 Vertical", -1);
        Nudge("Player 1 Vertical", -1);
        Tap("Player 1 Block");
        Assert.NotNull(GameObject.Find("ControlsDialog(Clone)"));
        Nudge("Player 1 Vertical", -1);
        Assert.Equal(new[] { 2 }, Lit(MainMenu));

        // Player 2's HeavyAttack closes the dialog and returns to the same main menu object, which
        // moves again.
        Tap("Player 2 HeavyAttack");
        Assert.Null(GameObject.Find("ControlsDialog(Clone)"));
        Assert.Same(menu, GameObject.Find(MainMenu));
        Nudge("Player 1 Vertical", -1);
        Assert.Equal(new[] { 3 }, Lit(MainMenu));

        Tap("Player 1 Block");
        var credits = GameObject.Find("CreditsDialog(Clone)");
        // Credits scroll the _Diffuse offset by 0.25 over 0.5 s.
        float start = credits.renderer.material.GetTextureOffset("_Diffuse").y;
        Engine.Run(0.5f);
        Assert.Equal(start + 0.25f, credits.renderer.material.GetTextureOffset("_Diffuse").y, 2);
        Tap("MenuBack");
        Assert.Null(GameObject.Find("CreditsDialog(Clone)"));
        Assert.Same(menu, GameObject.Find(MainMenu));
    }

    [Fact]
    public void BackFromTheCharacterChoiceBringsANewMainMenu()
    {
        // Block on item 0 replaces the main menu with the character choice. Backing out builds a
        // new main menu with its highlight back on 0 and no quit confirmation.
        Open();
        var menu = GameObject.Find(MainMenu);
        Tap("Player 1 Block");
        Assert.NotNull(GameObject.Find("CharacterDialog(Clone)"));
        Assert.Null(GameObject.Find(MainMenu));

        Tap("Player 1 HeavyAttack");
        Assert.Null(GameObject.Find("CharacterDialog(Clone)"));
        Assert.NotSame(menu, GameObject.Find(MainMenu));
        Assert.Equal(new[] { 0 }, Lit(MainMenu));
        Assert.Null(GameObject.Find(Confirm));
    }

    [Fact]
    public void BackWhileTheStageLoadsBringsANewMainMenu()
    {
        // Four Blocks open the character choice, ready Player 1, confirm the fighters and pick the
        // stage, which shows LoadingPlane.
        Open();
        Tap("Player 1 Block");
        Tap("Player 1 Block");
        Tap("Player 1 Block");
        Engine.Run(0.3f);
        Tap("Player 1 Block");
        Assert.NotNull(GameObject.Find("LoadingPlane(Clone)"));

        Tap("MenuBack");
        Assert.Null(GameObject.Find("LoadingPlane(Clone)"));
        Assert.NotNull(GameObject.Find(MainMenu));
    }

    [Fact]
    public void BackOnTheMainMenuAsksBeforeQuitting()
    {
        // Back on the main menu opens the confirmation at item 0. Navigation then moves only the
        // confirmation highlight, and the main menu stays on 0.
        Open();
        Tap("MenuBack");
        Assert.Equal(new[] { 0 }, Lit(Confirm));
        Nudge("Player 1 Vertical", -1);
        Assert.Equal(new[] { 1 }, Lit(Confirm));
        Assert.Equal(new[] { 0 }, Lit(MainMenu));

        // Block on confirmation item 1 closes it without quitting, and the main menu moves again.
        Tap("Player 1 Block");
        Assert.Null(GameObject.Find(Confirm));
        Assert.False(Engine.QuitRequested);
        Nudge("Player 1 Vertical", -1);
        Assert.Equal(new[] { 1 }, Lit(MainMenu));

        // Player 1's HeavyAttack on the main menu opens the confirmation again at item 0, where
        // Block requests quit.
        Tap("Player 1 HeavyAttack");
        Tap("Player 1 Block");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SinglePlayerUnderTheLockPicksBothFightersAndLoadsTheStageAgainstTheComputer()
    {
        // Without the purchase, nudging right selects Trucker, the FullVersionTip shows and
        // CharacterItem2 keeps its own material.
        Open();
        Tap("Player 1 Block");
        var characters = GameObject.Find("CharacterDialog(Clone)");
        Nudge("Player 1 Horizontal", 1);
        Assert.Equal("Trucker", Item(characters, 0).prefab.name);
        Assert.True(characters.transform.FindChild("FullVersionTip").renderer.enabled);
        Assert.Equal("CharacterItem2", GameObject.Find("CharacterItem2").renderer.material.name);

        var dialog = characters.GetComponent<CharacterDialog>();
        // Block readies Player 1 and leaves Player 2 waiting on confirmation. A second Block picks
        // both fighters, and the stage choice shows Player 2 with the same Trucker portrait.
        Tap("Player 1 Block");
        Assert.Same(dialog.readyTexture, Shown(characters, "P1", "Status"));
        Assert.Same(dialog.confirmTexture, Shown(characters, "P2", "Status"));
        Tap("Player 1 Block");
        var stages = GameObject.Find("LevelSelectDialog(Clone)");
        Assert.Null(GameObject.Find("CharacterDialog(Clone)"));
        Assert.Same(Item(characters, 1).bigCharacterPortrait, Shown(stages, "P2", "Portrait"));

        Tap("Player 1 Block");
        Assert.Null(GameObject.Find("LevelSelectDialog(Clone)"));
        // The loading plane runs its Loading action. The menu scene is still loaded at 0.3 s and
        // the stage by 0.5 s, with Trucker on both sides and SimpleAI for Player 2.
        Assert.Equal("Loading", GameObject.Find("LoadingPlane(Clone)").GetComponent<FlipbookAnimation>().activeAction().name);
        Engine.Run(0.3f);
        Assert.Equal("ConfigurableStage", Engine.LoadedScene);
        Engine.Run(0.2f);
        Assert.Equal("Dinerstage_PC", Engine.LoadedScene);
        Assert.Equal("Trucker", Find<CombatBehaviour>("Player 1").characterName);
        Assert.IsType<HumanController>(Find<InputController>("Player 1"));
        Assert.Equal("Trucker", Find<CombatBehaviour>("Player 2").characterName);
        Assert.IsType<SimpleAI>(Find<InputController>("Player 2"));
    }

    [Fact]
    public void BoughtMultiplayerLetsEachPlayerChooseAndLoadsTheStageWithTwoHumans()
    {
        // The purchase is stored before the menu loads. Item 1 then opens the character choice for
        // two humans, and after 0.3 s the tip is hidden and CharacterItem2 uses the store's
        // slender_thumb material.
        OuyaSDK.putGameData("purchase", "1");
        Open();
        Nudge("Player 1 Vertical", -1);
        Tap("Player 1 Block");
        var characters = GameObject.Find("CharacterDialog(Clone)");
        var dialog = characters.GetComponent<CharacterDialog>();
        Engine.Run(0.3f);
        Assert.False(characters.transform.FindChild("FullVersionTip").renderer.enabled);
        Assert.Same(Store.slender_thumb, GameObject.Find("CharacterItem2").renderer.material);

        Nudge("Player 1 Horizontal", 1);
        Assert.Equal("Slender", Item(characters, 0).prefab.name);
        Assert.Same(Item(characters, 0).bigCharacterPortrait, Shown(characters, "P1", "Portrait"));
        Assert.Same(Item(characters, 0).characterNameLabel, Shown(characters, "P1", "Name"));
        Tap("Player 1 Block");
        Assert.Same(dialog.readyTexture, Shown(characters, "P1", "Status"));
        // Moving after readying returns Player 1 to confirm status. Moving back and pressing Block
        // readies Slender again.
        Nudge("Player 1 Horizontal", 1);
        Assert.Same(dialog.confirmTexture, Shown(characters, "P1", "Status"));
        Nudge("Player 1 Horizontal", -1);
        Tap("Player 1 Block");

        Nudge("Player 2 Horizontal", 1); // inverted: to the left, round to the last
        Assert.Equal("Knaster", Item(characters, 1).prefab.name);
        Assert.Same(Item(characters, 1).bigCharacterPortrait, Shown(characters, "P2", "Portrait"));
        Assert.Equal("Slender", Item(characters, 0).prefab.name);
        // Player 2's Block with both players ready opens the stage choice showing both portraits.
        Tap("Player 2 Block");
        var stages = GameObject.Find("LevelSelectDialog(Clone)");
        Assert.Same(Item(characters, 0).bigCharacterPortrait, Shown(stages, "P1", "Portrait"));
        Assert.Same(Item(characters, 1).bigCharacterPortrait, Shown(stages, "P2", "Portrait"));
        Engine.Run(0.3f);
        Assert.False(stages.transform.FindChild("FullVersionTip").renderer.enabled);
        Assert.Same(Store.trailer_thumb, GameObject.Find("LevelItem2").renderer.material);

        // Player 1's Block alone leaves the stage choice open. Player 2's Block confirms, and
        // Trailerstage_PC loads with both picks and a human Player 2.
        Nudge("Player 1 Horizontal", 1);
        Tap("Player 1 Block");
        Assert.NotNull(GameObject.Find("LevelSelectDialog(Clone)"));
        Tap("Player 2 Block");
        Engine.Run(0.5f);
        Assert.Equal("Trailerstage_PC", Engine.LoadedScene);
        Assert.Equal("Slender", Find<CombatBehaviour>("Player 1").characterName);
        Assert.Equal("Knaster", Find<CombatBehaviour>("Player 2").characterName);
        Assert.IsType<HumanController>(Find<InputController>("Player 2"));
    }

    [Fact]
    public void BuyingTheFullGameFailsAndTheLockStays()
    {
        // Up from item 0 wraps to item 5, the buy item. Block logs a purchase failure, and 0.5 s
        // later the full game is still not owned and item 5 stays visible and highlighted.
        Open();
        Nudge("Player 1 Vertical", 1);
        Assert.Equal(new[] { 5 }, Lit(MainMenu));
        Engine.TakeLog();
        Tap("Player 1 Block");
        Assert.Contains(Engine.TakeLog(), l => l.StartsWith("error: OuyaPurchaseOnFailure"));
        Engine.Run(0.5f);
        Assert.False(Store.purchasedFullGame);
        Assert.True(GameObject.Find("Item5").renderer.enabled);
        Assert.Equal(new[] { 5 }, Lit(MainMenu));
    }

    [Fact]
    public void AStoredPurchaseHidesTheBuyItemAndTheHighlightSkipsIt()
    {
        // Purchase data stored while the menu is open is picked up by 0.61 s, and Item5 is hidden
        // 0.2 s later. With it hidden, up from 0 wraps to 4 and down from 4 wraps to 0.
        Open();
        Engine.Run(0.3f);
        OuyaSDK.putGameData("purchase", "1");
        Engine.Run(0.21f);
        Assert.True(Store.purchasedFullGame);
        Engine.Run(0.2f);
        Assert.False(GameObject.Find("Item5").renderer.enabled);

        Nudge("Player 1 Vertical", 1);
        Assert.Equal(new[] { 4 }, Lit(MainMenu));
        Nudge("Player 1 Vertical", -1);
        Assert.Equal(new[] { 0 }, Lit(MainMenu));
    }
}
