/*
 * Drives the one-player mode through console commands and checks the board, the game's fields,
 * PlayerPrefs and the captured output. Begin goes from the main menu through mode, rounds and
 * character. Tap presses a cell and waits long enough for the computer's answer. Judge skips play:
 * it writes a board straight into the game's texts and runs CheckWinners by reflection. Completing
 * reads the board against the shared `lines`, and PlayWell uses it to play whole rounds. Each test
 * starts on a fresh phone from the base class, so PlayerPrefs hold only what the game or the test
 * wrote.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnePlayerTests : Play
{
    /// <summary>
    /// Reads the static instance on every use, so after a scene reload it gives whatever instance
    /// the game set last.
    /// </summary>
    private static GameManagerOnePlayer Game { get { return GameManagerOnePlayer.instance; } }

    private static string Board()
    {
        return Board(Game, "texts");
    }

    private void Begin(string mode, int rounds, string character)
    {
        // The commands run in this order: start, mode, rounds, then character. Tests check the
        // board only after the character is chosen.
        Type("UIMainMenu.StartOnePlayer", "UIOnePlayerController.ChooseGamePlayMode " + mode,
            "UIOnePlayerController.ChooseRound " + rounds, "UIOnePlayerController.ChooseCharacter " + character);
    }

    private void Tap(int cell)
    {
        // 2.5 seconds covers the computer's reply. EasyAnswersAfterASecondOnAFreeCell shows it
        // comes between 0.8 and 1.0 seconds after a tap.
        Type("GameManagerOnePlayer.Buttons " + cell, "wait 2.5");
    }

    /// <summary>Puts the marks on the board, "." for an empty cell, after that many moves, and lets the game judge it.</summary>
    private static string Judge(string board, int moves)
    {
        // The board string must hold at least nine characters, one per text, in cell order.
        Text[] texts = Field<Text[]>(Game, "texts");
        for (int i = 0; i < 9; i++)
            texts[i].text = board[i] == '.' ? string.Empty : board[i].ToString();
        // Clearing whoIsWon first means the value read back is the one this CheckWinners call set.
        // The counter must match the marks: a full board is judged with 9, which gives "Draw".
        Scenes.SetField(Game, "whoIsWon", null);
        Scenes.SetField(Game, "counter", moves);
        Engine.Call(Game, "CheckWinners");
        return Field<string>(Game, "whoIsWon");
    }

    /// <summary>
    /// Returns the empty cell of the first line, in `lines` order, that holds two of the mark and
    /// one empty cell, or -1 if there is none. Example: "XX......." with 'X' matches {0,1,2} and
    /// returns 2.
    /// </summary>
    private static int Completing(string board, char mark)
    {
        foreach (int[] line in lines)
            if (line.Count(c => board[c] == mark) == 2 && line.Any(c => board[c] == '.'))
                return line.First(c => board[c] == '.');
        return -1;
    }

    /// <summary>The player wins where he can, else blocks, else takes the centre, a corner, a side.</summary>
    private void PlayWell(char mine, char theirs)
    {
        // The loop ends only when the game sets whoIsWon. Tap waits for the computer's reply, so
        // each pass reads a board that includes both moves.
        while (Field<string>(Game, "whoIsWon") == null)
        {
            string board = Board();
            int cell = Completing(board, mine);
            if (cell < 0)
                cell = Completing(board, theirs);
            if (cell < 0)
                cell = new[] { 4, 0, 2, 6, 8, 1, 3, 5, 7 }.First(c => board[c] == '.');
            Tap(cell);
        }
    }

    private AudioSource Effects()
    {
        return AudioManagerOnePlayer.instance.SourceEffectPro;
    }

    [Fact]
    public void ChoosingSetsTheGameAndLoadsTheMenusTheme()
    {
        // The theme is stored before the one-player scene loads, so the pause button gets the
        // sprite at index 1.
        PlayerPrefs.SetString("Theme", "S7sman");
        Begin("Hard", 3, "X");
        Assert.True(Game.ButtonsPro.All(b => b.interactable));
        Assert.Equal("spritesPaues[1]", Field<Button>(Game, "buttonPause").image.sprite.name);

        // After PlayAgain, choosing O locks the board. It stays empty at 0.8 seconds, and by 1.0
        // second the computer has placed one X, so the computer opens when the player is O.
        Type("UIOnePlayerController.PlayAgain", "UIOnePlayerController.ChooseGamePlayMode Easy",
            "UIOnePlayerController.ChooseRound 1", "UIOnePlayerController.ChooseCharacter O");
        Assert.True(Game.ButtonsPro.All(b => !b.interactable));
        Type("wait 0.8");
        Assert.Equal(".........", Board());
        Type("wait 0.2");
        Assert.Equal(1, Board().Count(c => c == 'X'));
    }

    [Fact]
    public void EasyAnswersAfterASecondOnAFreeCell()
    {
        Begin("Easy", 1, "X");
        // The player's X stays alone for 0.8 seconds. By 1.0 second exactly one O has appeared,
        // and cell 4 is still X.
        Type("GameManagerOnePlayer.Buttons 4", "wait 0.8");
        Assert.Equal("....X....", Board());
        Type("wait 0.2");
        Assert.Equal(1, Board().Count(c => c == 'O'));
        Assert.Equal('X', Board()[4]);
    }

    [Fact]
    public void MediumBlocksThePlayersLine()
    {
        Begin("Medium", 1, "X");
        Tap(0);
        string board = Board();
        // Picks a line through cell 0 whose other two cells are still free after the computer's
        // reply. Tapping line[1] leaves line[2] as the only cell that blocks. Example: if the
        // reply took 4, the line is {0,1,2}, so the test taps 1 and expects O at 2.
        int[] line = lines.Where(l => l.Contains(0)).First(l => board[l[1]] == '.' && board[l[2]] == '.');
        Tap(line[1]);
        Assert.Equal('O', Board()[line[2]]);
    }

    [Fact]
    public void HardTakesTheCentreAndCompletesItsOwnLine()
    {
        Begin("Hard", 1, "X");
        Tap(0);
        // Hard answers the corner with the centre.
        Assert.Equal('O', Board()[4]);
        Tap(8);
        string board = Board();
        int own = Completing(board, 'O');
        // The test taps any free cell except the one where O can complete a line, so Hard must
        // take that cell to win.
        Tap(Enumerable.Range(0, 9).First(c => board[c] == '.' && c != own));
        Assert.Equal("computer", Field<string>(Game, "whoIsWon"));
        Assert.Equal('O', Board()[own]);
    }

    [Fact]
    public void EveryLineIsFound()
    {
        Begin("Easy", 5, "X");
        EachLineDrawsItsOwnSlit(() => Game, line =>
        {
            // Each line is written as three X's and judged at three moves. The base helper then
            // reads which slit is shown, and the 1.1 second wait gives the round time to end
            // before PlayAgain.
            Assert.Equal("player", Judge(string.Concat(Enumerable.Range(0, 9).Select(i => line.Contains(i) ? 'X' : '.')), 3));
            Type("wait 1.1");
        }, "GameManagerOnePlayer.PlayAgain");
    }

    [Fact]
    public void WinningTheLastRoundAddsScoreCoinsAndAHeart()
    {
        Begin("Easy", 1, "X");
        // With one round, winning it ends the game.
        PlayWell('X', 'O');
        Assert.Equal("player", Field<string>(Game, "whoIsWon"));
        Type("wait 0.5");
        Assert.True(Shown<GameManagerOnePlayer>("panelRoundScore"));
        Assert.Equal("1" + ArabicSupport.ArabicFixer.Fix("انت = "), Text<GameManagerOnePlayer>("textRoundPlayer"));
        // Twenty seconds let the end-of-game sequence finish before the score, coins, hearts and
        // panels are read.
        Type("wait 20");
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerScore"));
        Assert.Equal(15, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("Hearts"));
        Assert.True(Shown<GameManagerOnePlayer>("panelShsLose"));
        Assert.True(GameObject.Find("Theme").transform.Find("Shs_lose_Background").gameObject.activeSelf);
        Assert.Equal("2", Text<GameManagerOnePlayer>("textTotalScore"));
        Assert.Equal("15", Text<GameManagerOnePlayer>("textTotalCoins"));
        Assert.Contains("s7sLoseArray[1]", Effects().played.Select(c => c.name));
        // "[ad]\n" in the captured output shows an ad was shown.
        Assert.Contains("[ad]\n", output.ToString());
        Type("UIOnePlayerController.MainMenu", "UIMainMenu.ShowLeaderBoard");
        Assert.Contains("leaderboard XO_with_S7S: 2\n", output.ToString());
    }

    [Fact]
    public void LosingTheLastRoundTakesAHeartAndRePlayThenNeedsOne()
    {
        // Hearts are stored and then the game restarts, so it starts with one heart. The language
        // click makes the later message English.
        PlayerPrefs.SetInt("Hearts", 1);
        Restart();
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage");
        Begin("Hard", 1, "O");
        // The player is O against Hard. Each tap avoids the cell where X could complete its own
        // line, so the round ends with the computer winning.
        while (Field<string>(Game, "whoIsWon") == null)
        {
            string board = Board();
            int theirs = Completing(board, 'X');
            Tap(Enumerable.Range(0, 9).First(c => board[c] == '.' && c != theirs));
        }
        Type("wait 10");
        Assert.Equal(0, PlayerPrefs.GetInt("Hearts"));
        Assert.True(Shown<GameManagerOnePlayer>("panelShsWin"));
        Assert.True(GameObject.Find("Theme").transform.Find("Shs_Win_Background").gameObject.activeSelf);
        Assert.Contains("s7sWinArray[0]", Effects().played.Select(c => c.name));
        Assert.Equal(1, PlayerPrefs.GetInt("adsCount"));

        // With no hearts left, RePlay is refused with a message and the one-player scene stays
        // loaded.
        Type("UIOnePlayerController.RePlay");
        Assert.StartsWith("You don't have enough hearts", Text<UIOnePlayerController>("textMessage"));
        Assert.StartsWith("scene OnePlayer", Screen());
        Type("UIOnePlayerController.MainMenu");
        Assert.StartsWith("scene Menu", Screen());
    }

    [Fact]
    public void ATieAfterTheLastRoundOffersToPlayAgain()
    {
        Begin("Easy", 1, "X");
        // A full board with no line, judged at nine moves, is a draw.
        Assert.Equal("Draw", Judge("XOXXOOOXX", 9));
        Type("wait 3");
        Assert.True(Field<Button>(Game, "buttonPLayAgainRound").gameObject.activeSelf);
        Assert.False(Field<Button>(Game, "buttonNextRound").gameObject.activeSelf);
        // A draw leaves Hearts unchanged at 3.
        Assert.Equal(3, PlayerPrefs.GetInt("Hearts"));
        Type("UIOnePlayerController.RePlay");
        Assert.Equal(".........", Board());
    }

    [Fact]
    public void ARoundWonShowsThePointsItAdds()
    {
        Begin("Medium", 3, "X");
        Judge("XXX......", 3);
        Type("wait 5");
        // The text shows the score before the round plus the points the round adds. The stored
        // score shows the 2 points a second later.
        Assert.Equal("0 + 2", Text<GameManagerOnePlayer>("textCalculateScoreRound"));
        Type("wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerScore"));
    }

    [Fact]
    public void ScoreAndCoinsByDifficultyAndTenCoinsEveryFiftyPoints()
    {
        Begin("Easy", 5, "X");
        // Each tuple is (mode, points added, coins added). From 0 the score goes 5, 20, 45, 70.
        // Only the last Hard step crosses 50, so that step expects 15 + 10 coins, and the earlier
        // steps expect no bonus.
        foreach (var rule in new[] { Tuple.Create("Easy", 5, 5), Tuple.Create("Medium", 15, 10), Tuple.Create("Hard", 25, 15), Tuple.Create("Hard", 25, 15) })
        {
            int score = PlayerPrefs.GetInt("PlayerScore"), coins = PlayerPrefs.GetInt("Coins");
            // Setting the mode and calling ScoreManager directly scores a win without playing a
            // round.
            Game.GamePlayModePro = rule.Item1;
            ScoreManager.instance.CalculateScore();
            ScoreManager.instance.AddCoins();
            Assert.Equal(score + rule.Item2, PlayerPrefs.GetInt("PlayerScore"));
            Assert.Equal(coins + rule.Item3 + (score < 50 && score + rule.Item2 >= 50 ? 10 : 0), PlayerPrefs.GetInt("Coins"));
        }
        Assert.Equal(100, PlayerPrefs.GetInt("CheckScore"));
    }

    [Fact]
    public void WaitingFiveSecondsPlaysAnIdleLineThenTheBoardComesBack()
    {
        Type("LanguagesManagerMainMenu.ClickOnButtonLanguage");
        Begin("Easy", 1, "X");
        // At 4.9 seconds without a tap, the board is already locked ahead of the idle line.
        Type("wait 4.9");
        Assert.True(Game.ButtonsPro.All(b => !b.interactable));
        Type("wait 0.6");
        AudioClip line = Effects().played.Last();
        // The idle line is either KnockKnockPro or English clip 12. About a second after it plays,
        // the board is unlocked again.
        Assert.Contains(line, new[] { AudioManagerOnePlayer.instance.KnockKnockPro, AudioManagerOnePlayer.instance.EnglishAudioPro[12] });
        Type("wait 1");
        Assert.True(Game.ButtonsPro.All(b => b.interactable));
    }

    [Fact]
    public void QuittingTheGameKeepsTheTimeForTheHearts()
    {
        // Restart writes a CurrentTime thirty minutes old. After quitting from the one-player
        // scene, the stored time is within a minute of now, so quitting rewrote it.
        Restart(minutesAway: 30);
        Type("UIMainMenu.StartOnePlayer", "quit");
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("CurrentTime")) < TimeSpan.FromMinutes(1));
    }
}
