/*
 * Checks a first start from the title screen, where no GameStatus exists yet: StartGame creates
 * one, and once loading ends a save file exists, the loading slider stands at 100 and its object
 * is inactive.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartLoadsTheGameAndMakesASave()
    {
        Game.Open();
        Assert.Null(Object.FindObjectOfType<GameStatus>());

        Game.Play("call SceneLoader StartGame", "wait 0.02");
        Loading loading = Object.FindObjectOfType<Loading>();
        Assert.NotNull(Object.FindObjectOfType<GameStatus>());

        // a line the start can't read is reported, and the game goes on
        Game.Play("call Nothing Here", "wait soon", "wait 6");
        Assert.True(File.Exists(Game.SaveFile));
        Assert.Equal(100, loading.GetComponent<Slider>().value);
        Assert.False(loading.gameObject.activeSelf);
    }
}
