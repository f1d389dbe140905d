/*
 * Each test gets a fresh scene from Program.Load, sets the front hand card's Index and moves it
 * with Place, then checks score, columns, drops, panels or save.txt.
 */
using System;
using System.IO;
using Xunit;

// One class: the stand-in's scene and clock are static.
public class GameTests
{
    GameManager game;

    public GameTests ()
    {
        Program.Load ();
        game = GameManager.instance;
    }

    static void Place (int zone, params int[] indices)
    {
        foreach (int index in indices) {
            Program.hand.GetChild (0).GetComponent<Card> ().Index = index;
            Program.Move (zone);
        }
    }

    [Fact]
    public void WildCardChainsMergesWithCombo ()
    {
        Place (0, 2, 1, 0, -1);
        Assert.Equal (4 + 16 + 48, game.score);
        // Reads as score 68, drops 3, one card of index 3 in the first column and three empty
        // columns.
        Assert.Equal ("68\n3\n3 \n\n\n", File.ReadAllText ("save.txt"));
    }

    [Fact]
    public void IndexTwelveClearsColumn ()
    {
        Place (1, 11, 11);
        Assert.Equal (0, game.columns[1].childCount);
        Assert.Equal (4096 * 2 + 500, game.score);
        Assert.True (game.rateUsPanel.activeSelf);
    }

    [Fact]
    public void RefusedCardGoesBackToHand ()
    {
        game.DropsCount = 1;
        // DropZone.OnDrop accepts the bin only while DropsCount is above 0; the test expects the
        // one drop spent.
        Place (4, 0, 0);
        Assert.Equal (0, game.DropsCount);
        TimeManager.instance.isBusy = true;
        Place (0, 0);
        Assert.Equal (0, game.columns[0].childCount);
        Assert.Equal (1, Program.hand.childCount);
    }

    [Fact]
    public void ColumnPastEightCardsEndsGame ()
    {
        // Eight cards alternating indices 0 and 1; the ninth passes CheckGameOver's limit of 8.
        Place (2, 0, 1, 0, 1, 0, 1, 0, 1);
        Assert.False (game.gameOverPanel.activeSelf);
        Place (2, 0);
        Assert.True (game.gameOverPanel.activeSelf);
    }

    [Fact]
    public void StartPlaysLinesOfInput ()
    {
        StringWriter output = new StringWriter ();
        Console.SetOut (output);
        // The empty first line only prints, b sends the card to the bin, x prints again, and end
        // of input stops.
        Console.SetIn (new StringReader ("b\nx\n"));
        Program.Main ();
        Assert.EndsWith ("drops: 2\n", output.ToString ());
    }
}
