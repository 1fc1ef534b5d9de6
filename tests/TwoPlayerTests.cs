/*
 * Drives the two-player mode, where both players tap on one device. Begin opens the mode with the
 * given number of rounds and waits 2.5 seconds, so the first-player panel has closed. Taps presses
 * several cells and then waits a second. The tests check that taps alternate X and O, that refused
 * taps are written to the captured output, which slit each line draws, that a round's winner
 * starts the next, and what the last round shows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TwoPlayerTests : Play
{
    private static GameManagerTwoPlayer Game { get { return Live<GameManagerTwoPlayer>(); } }

    private void Begin(int rounds)
    {
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage", "UIMainMenu.TwoPlayer", "GameManagerTwoPlayer.Round " + rounds, "wait 2.5");
    }

    private void Taps(params int[] cells)
    {
        foreach (int cell in cells)
            Type("GameManagerTwoPlayer.Buttons " + cell);
        Type("wait 1");
    }

    [Fact]
    public void RoundStartsWithPlayerOneAndTapsAlternate()
    {
        // Half a second in, the panel names the first player. By 2.5 seconds it has closed and
        // player one is highlighted.
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage", "UIMainMenu.TwoPlayer", "GameManagerTwoPlayer.Round 3", "wait 0.5");
        Assert.True(Shown<GameManagerTwoPlayer>("panelFirstPlayer"));
        Assert.Equal("Player 1 First", Text<GameManagerTwoPlayer>("textPlayerRole"));
        Type("wait 2");
        Assert.False(Shown<GameManagerTwoPlayer>("panelFirstPlayer"));
        Assert.True(Field<Image>(Game, "imagePlayerOneGreen").gameObject.activeSelf);

        // X goes to 4 and O to 0. The tapped button is hidden, player one is highlighted again,
        // and one sound is played per tap.
        Type("GameManagerTwoPlayer.Buttons 4", "GameManagerTwoPlayer.Buttons 0");
        Assert.Equal("O...X....", Board(Game, "texts"));
        Assert.False(Field<Button[]>(Game, "buttons")[4].gameObject.activeSelf);
        Assert.True(Field<Image>(Game, "imagePlayerOneGreen").gameObject.activeSelf);
        Assert.Equal(2, Field<AudioSource>(AudioManagerTwoPlayer.instance, "sourceSoundEffect").played.Count);
    }

    [Fact]
    public void ATakenCellOrAFinishedRoundCannotBeTapped()
    {
        Begin(3);
        // The second tap on 4 is refused because the cell is taken. X then completes 3, 4 and 5,
        // so the round is over and the tap on 8 is refused too.
        Taps(4, 4, 0, 3, 1, 5, 8);
        Assert.Equal("OO.XXX...", Board(Game, "texts"));
        Assert.Equal("Score = 1", Text<GameManagerTwoPlayer>("textplayerOneScore"));
        Assert.Equal("cell 4 cannot be tapped now\ncell 8 cannot be tapped now\n", output.ToString());
    }

    [Fact]
    public void EveryLineEndsTheRoundForItsPlayer()
    {
        Begin(1);
        EachLineDrawsItsOwnSlit(() => Game, line =>
        {
            // Player two takes the two lowest cells outside the line. With only two marks, player
            // two cannot win first.
            int[] others = Enumerable.Range(0, 9).Except(line).ToArray();
            Taps(line[0], others[0], line[1], others[1], line[2]);
            Assert.Equal("Player 1 Won", Text<GameManagerTwoPlayer>("textRoundWin"));
            Assert.Equal("Score = 1", Text<GameManagerTwoPlayer>("textplayerOneScore"));
        }, "GameManagerTwoPlayer.Replay", "GameManagerTwoPlayer.Round 1", "wait 2.5");
    }

    [Fact]
    public void RoundsGoToTheirWinnerFirstAndTheLastShowsTheResult()
    {
        Begin(3);
        // Player one wins on 3, 4 and 5 and starts round two. There player two wins on 3, 4 and 5
        // and starts round three, which ends in a draw.
        Taps(3, 0, 4, 1, 5);
        Assert.True(Shown<GameManagerTwoPlayer>("panelNextRound"));
        Type("GameManagerTwoPlayer.PlayAgain", "wait 0.5");
        Assert.Equal("Player 1 First", Text<GameManagerTwoPlayer>("textPlayerRole"));
        Type("wait 2");
        Taps(0, 3, 1, 4, 8, 5);
        Assert.Equal("Player 2 Won", Text<GameManagerTwoPlayer>("textRoundWin"));
        Assert.Equal("Score = 1", Text<GameManagerTwoPlayer>("textplayerTwoScore"));
        Type("GameManagerTwoPlayer.PlayAgain", "wait 0.5");
        Assert.Equal("Player 2 First", Text<GameManagerTwoPlayer>("textPlayerRole"));
        Type("wait 2");
        // No ad has been shown before the last round.
        Assert.Empty(output.ToString());
        Taps(0, 1, 2, 4, 3, 5, 7, 6, 8);
        Assert.Equal("Draw", Text<GameManagerTwoPlayer>("textRoundWin"));
        Type("wait 2");
        Assert.True(Shown<GameManagerTwoPlayer>("panelWin"));
        Assert.Equal("Draw", Text<GameManagerTwoPlayer>("textWinners"));
        Assert.Equal("[ad]\n", output.ToString());
    }

    [Fact]
    public void TheMenusThemeIsAppliedAndHomeAndReplayLoadTheirScenes()
    {
        // The stored theme selects sprite index 1 for the board and the home button.
        PlayerPrefs.SetString("Theme", "S7sman");
        Type("UIMainMenu.TwoPlayer");
        Assert.Equal("spritesBoardArray[1]", Field<SpriteRenderer>(Live<ThemeManagerTwoPlayer>(), "spriteBoard").sprite.name);
        Assert.Equal("spritesHomeArray[1]", Field<Button>(Live<ThemeManagerTwoPlayer>(), "buttonHome").image.sprite.name);
        // Replay reloads the two-player scene with an empty board, and Home returns to the menu.
        Type("GameManagerTwoPlayer.Buttons 0", "GameManagerTwoPlayer.Replay");
        Assert.Equal(".........", Board(Game, "texts"));
        Assert.StartsWith("scene TwoPlayer", Screen());
        Type("GameManagerTwoPlayer.Home");
        Assert.StartsWith("scene Menu", Screen());
    }
}
