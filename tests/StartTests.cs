/*
 * Loads the console menu scene and checks that its game-type dialog is spawned under LevelSetup
 * with six highlightable items, where only the first shows its highlight texture.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheConsoleMenuOpensOnTheMainMenuWithItsFirstItemHighlighted()
    {
        Engine.LoadScene("ConfigurableStage");
        Engine.Step(2);

        var dialog = GameObject.Find("GameTypeDialog(Clone)");
        Assert.Same(GameObject.Find("LevelSetup").transform, dialog.transform.parent);
        var items = dialog.GetComponentsInChildren<HighlightTextureItem>();
        Assert.Equal(6, items.Length);
        Assert.Same(items[0].highlightTexture, items[0].renderer.material.mainTexture);
        Assert.All(items.Skip(1), item => Assert.Same(item.itemTexture, item.renderer.material.mainTexture));
    }
}
