/*
 * Drives the game through scripted steps and checks where the camera and the sliding panels end
 * up. The first test pages the view sideways and checks that the page index stops at 1 going right
 * and at 0 going left; the second slides the shop, generation-info and upgrades panels in and out,
 * drags the generation panel, and toggles each panel twice in one step.
 */
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void PagesMoveTheCameraAndTheUpgradesPanel()
    {
        Game.Start();
        Transform camera = Object.FindObjectOfType<Camera>().transform;
        // One page to the right puts the camera at x 6, and the upgrades panel opened on that page
        // rests there too after a second.
        Game.Play("call ChangeArea ChangePage 1", "call UpgradesUI ToggleUpgrades", "wait 1");
        Assert.Equal(6, camera.position.x);
        Assert.True(Game.Active("Upgrades").transform.position == new Vector3(6, 0, 0));

        Game.Play("call ChangeArea ChangePage 1");
        // A second step right leaves the page at 1, so 1 is the last page.
        Assert.Equal(1, Object.FindObjectOfType<ChangeArea>().GetPage());
        Game.Play("call ChangeArea ChangePage -1", "call ChangeArea ChangePage -1");
        // Two steps left from page 1 stop at page 0, and the camera returns to x 0.
        Assert.Equal(0, Object.FindObjectOfType<ChangeArea>().GetPage());
        Assert.Equal(0, camera.position.x);
    }

    [Fact]
    public void PanelsSlideThereAndBackAndTheGenerationPanelDrags()
    {
        Game.Start();
        Game.Play("call SpawnShopUI ToggleUI", "call GenInfoUI ToggleGenInfo", "call UpgradesUI ToggleUpgrades", "wait 1");
        Assert.Equal(0, Game.Active("SpawnShop").transform.position.y);
        Assert.Equal(0, Game.Active("GenInfo").transform.position.y);
        Assert.Equal(0, Game.Active("Upgrades").transform.position.y);

        Game.Play("drag GenInfoUI 500 600");
        // Compared to four decimal places, since the dragged position is not a whole number.
        Assert.Equal(1, Game.Active("GenInfo").transform.position.y, 4);
        Game.Play("drag GenInfoUI 500 3000", "drag GenInfoUI 500 600");
        // The same 600 drag now yields 22 instead of 1, so the result depends on the drag to 3000
        // before it and not only on the last drag.
        Assert.Equal(22, Game.Active("GenInfo").transform.position.y);

        Game.Play("call SpawnShopUI ToggleUI", "call GenInfoUI ToggleGenInfo", "call UpgradesUI ToggleUpgrades", "wait 2");
        // Toggled off, the panels rest below the view at y -10, with the generation panel lower at
        // -10.6.
        Assert.Equal(-10, Game.Active("SpawnShop").transform.position.y);
        Assert.Equal(-10.6f, Game.Active("GenInfo").transform.position.y);
        Assert.Equal(-10, Game.Active("Upgrades").transform.position.y);

        // toggled twice at once, each panel goes up and comes back down
        Game.Play("call SpawnShopUI ToggleUI", "call SpawnShopUI ToggleUI", "call GenInfoUI ToggleGenInfo",
            "call GenInfoUI ToggleGenInfo", "call UpgradesUI ToggleUpgrades", "call UpgradesUI ToggleUpgrades", "wait 4");
        Assert.Equal(-10, Game.Active("SpawnShop").transform.position.y);
        Assert.Equal(-10.6f, Game.Active("GenInfo").transform.position.y);
        Assert.Equal(-10, Game.Active("Upgrades").transform.position.y);
    }
}
