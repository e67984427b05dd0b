/*
 * Plays the game from end to end through the command lines of Game.Execute, then checks what gets
 * printed: sound lines, the screens and Canvas texts from show, "open url" and quit lines, and the
 * saved PlayerPrefs values. Each test starts from Play.NewPrefs and seeds any saved values. It
 * then hands command strings, built with Play.Throw and Play.Times, to Play.Start or Play.Do and
 * asserts on the text they return. Timings count frames, since "wait s" runs s × 60 of them.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, played through the start.</summary>
public class GameTests
{
    [Fact]
    public void StartShowsTheMainMenuWithWhatWasSaved()
    {
        Play.NewPrefs();
        PlayerPrefs.SetString("playerName0", "Zoe");
        PlayerPrefs.SetFloat("musicVol", 0.3f);
        PlayerPrefs.SetInt("highscoresVal0", 180);
        PlayerPrefs.SetString("highscoresName0", "Zoe");
        PlayerPrefs.SetInt("totalStrikesVal", 7);
        PlayerPrefs.SetInt("totalGamesPlayed", 2);
        PlayerPrefs.SetInt("totalScore", 300);
        string start = Play.Start("wait 1\nshow\n");
        // The first 60 frames print only the first music track, played at the saved volume of 0.3,
        // and the main menu.
        Assert.Equal("sound: music plays musicTracks1 at volume 0.3\nscreen: MainMenu\n", start);
        // "wait 120" is 7200 frames. Each clip from Game.Clips lasts 60 s, so the music moves on
        // twice: to track 2, then back to track 1.
        Assert.Equal("sound: music plays musicTracks2 at volume 0.3\nsound: music plays musicTracks1 at volume 0.3\n", Play.Do("wait 120\n"));
        string screens = Play.Do("click switchScreen EnterName\nwait 1\nshow\nclick switchScreen HighScores\nwait 1\nshow\nclick switchScreen Stats\nwait 1\nshow\n");
        // The average is totalScore over totalGamesPlayed, 300 / 2 = 150. The best score is read
        // from its own key, so the saved high score of 180 shows as 0 there.
        Play.Shows(screens, "NamePlayer1: Zoe", "HighScores/Texts: Zoe :  180\\nPlayer :  --\\nPlayer :  --\\nPlayer :  --\\nPlayer :  --", "Stats/Texts: STRIKES :  7\\nSPARES :  0\\nTHROWS :  0\\nGAMES PLAYED :  2\\nAVERAGE SCORE :  150\\nBEST SCORE :  0");
    }

    [Fact]
    public void OnePlayerGameEndsWithItsScoreInTheHighScoresAndStats()
    {
        Play.NewPrefs();
        string first = Play.Start(Play.NewGame(0, 1, "Anna") + Play.Throw(Play.Strike) + "show\n");
        // A strike puts X in the frame's first cell and "-" in its second.
        Play.Shows(first, "sound: ballRollingSoundObj plays ballRolling at volume 1", "Scorecard/Score0: X", "Scorecard/Score1: -", "NameBtn0/Text: Anna");
        // Eleven more strikes make twelve in a row, which is a score of 300.
        string game = Play.Do(Play.Times(11, Play.Throw(Play.Strike)) + "wait 1\nshow\n");
        Play.Shows(game, "screen: GameOver", "GameOver/Texts: YOUR FINAL SCORE\\n\\n<size='110'>300</size>");
        string after = Play.Do("click switchScreen HighScores\nwait 1\nshow\nclick switchScreen Stats\nwait 1\nshow\n");
        Play.Shows(after, "Texts: Anna :  300\\nPlayer :  --\\nPlayer :  --\\nPlayer :  --\\nPlayer :  --", "Texts: STRIKES :  12\\nSPARES :  0\\nTHROWS :  12\\nGAMES PLAYED :  1\\nAVERAGE SCORE :  300\\nBEST SCORE :  300");
    }

    [Fact]
    public void PassAndPlayTakesTurnsAndNamesTheWinnerOrADraw()
    {
        Play.NewPrefs();
        string names = Play.Start("wait 1\nclick switchScreen ModeSelect\nwait 1\nclick setGameMode 0\nclick setPlayerCount 2\nclick switchScreen EnterName\nwait 1\ntype 1 Anna\ntype 2 Ben\nshow\n");
        Play.Shows(names, "NamePlayer1: Anna", "NamePlayer2: Ben");
        // With two players set, the third name field shows no default name.
        Play.DoesNotShow(names, "NamePlayer3: Player 3");
        // The tap at 360 300 after the throw closes the scorecard, and the turn passes to the
        // second player.
        string turn = Play.Do("click startGame\nwait 1\ntap 360 640\nwait 1\n" + Play.Throw(Play.Strike) + "tap 360 300\nwait 1\nshow\n");
        Play.Shows(turn, "CurTurnDisplay/Name: Ben");
        // The second player throws twice with no pins in each frame. The first player strikes in
        // frames 2 to 9 and then three times in the tenth, which gives 300 against 0.
        string game = Play.Do(Play.Times(2, Play.Throw()) + Play.Times(8, Play.Throw(Play.Strike) + Play.Times(2, Play.Throw())) + Play.Times(3, Play.Throw(Play.Strike)) + Play.Times(2, Play.Throw()) + "wait 1\nshow\n");
        Play.Shows(game, "GameOver/Texts: SCORES ARE LIKE THIS\\n<size='50'>Anna :  300\\nBen :  0</size>\\n\\n\\nTHE WINNER IS\\n<size='100'>Anna</size>");
        // Twenty-four strikes give each player twelve and 300 points, which makes a draw.
        string draw = Play.Do("click startGame\nwait 1\n" + Play.Times(24, Play.Throw(Play.Strike)) + "wait 1\nshow\n");
        Play.Shows(draw, "GameOver/Texts: THE GAME IS A\\n\\n<size='100'>DRAW</size>");
    }

    [Fact]
    public void TheCpuThrowsOnItsTurnsAndLoses()
    {
        Play.NewPrefs();
        string waiting = Play.Start(Play.NewGame(1, 2, "Anna") + Play.Throw(Play.Strike) + "wait 3\nshow\n");
        // Three seconds after the person's throw, the CPU is still thinking and has not thrown.
        Play.Shows(waiting, "BottomBlinkingText: THINKING...");
        Play.DoesNotShow(waiting, "plays ballRolling at volume 1\n");
        string cpu = "wait 2.5\nroll\nwait 4\nwait 2.5\nroll\nwait 4\n";
        // The CPU's throw comes within the next 2.5 s.
        Assert.Contains("plays ballRolling", Play.Do("wait 2.5\n"));
        // Each CPU throw is answered by a roll that hits no pins, so the CPU scores 0 and the
        // person's twelve strikes win with 300.
        string game = Play.Do("roll\nwait 4\nwait 2.5\nroll\nwait 4\n" + Play.Times(8, Play.Throw(Play.Strike) + "wait 3\n" + cpu) + Play.Times(3, Play.Throw(Play.Strike)) + "wait 3\n" + cpu + "wait 1\nshow\n");
        Play.Shows(game, "GameOver/Texts: THE WINNER IS\\n<size='100'>Anna</size>\\n\\n\\nWITH THE SCORE OF\\n<size='100'>300</size>");
        // The CPU's roll after the person's gutterball is no gutterball.
        Play.Do("click startGame\nwait 1\n" + Play.Throw("0 1 2") + "swipe 360 100 360 700 0.3\ngutter\nroll\nwait 4\n");
        Assert.DoesNotContain("utterball", Play.Do("wait 5.5\nroll 3\nwait 4\nshow\n"));
    }

    [Fact]
    public void ASwipeThrowsASlideInTheStripMovesTheBallAndAShortSwipeDoesNot()
    {
        Play.NewPrefs();
        Play.Start(Play.NewGame(0, 1, "Anna"));
        string slide = Play.Do("swipe 360 100 560 100 0.5\n");
        // A 200 px slide sideways along the bottom moves the ball to an x between 2 and 4; the
        // wider slide to 700 leaves it at exactly 4.5.
        Assert.InRange(GameObject.Find("ball").transform.position.x, 2f, 4f);
        Play.Do("swipe 360 100 700 100 0.5\n");
        Assert.Equal(4.5f, GameObject.Find("ball").transform.position.x);
        // A 15 px swipe over 0.1 s throws nothing, so totalThrowsVal stays 0.
        string shortSwipe = Play.Do("swipe 360 390 360 405 0.1\n");
        Assert.DoesNotContain("ballRolling", slide + shortSwipe);
        Assert.Equal(0, PlayerPrefs.GetInt("totalThrowsVal"));
        Assert.Contains("plays ballRolling at volume 1", Play.Do("swipe 360 100 360 700 0.3\n"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalThrowsVal"));
    }

    [Fact]
    public void TheScorecardOpensAfterARollAndByItsArrowShowsEachPlayerAndClosesWithATap()
    {
        Play.NewPrefs();
        string rolled = Play.Start(Play.NewGame(0, 2, "Anna", "Ben") + Play.Throw("0 1 2 3 4 5 6") + "show\n");
        // Knocking down seven pins shows 7 in the first cell.
        Play.Shows(rolled, "Scorecard/Score0: 7", "NameBtn1/Text: Ben");
        string closed = Play.Do("tap 360 300\nwait 1.5\nshow\n");
        Play.DoesNotShow(closed, "Scorecard/Score0: 7");
        // The arrow opens the card again. Name button 1 shows the second player's card, which
        // lacks the 7, and button 0 brings it back.
        Play.Shows(Play.Do("click onClickScorecardArrow\nwait 1\nshow\n"), "Scorecard/Score0: 7");
        Play.DoesNotShow(Play.Do("click scorecardNamesBtnsOnClick 1\nshow\n"), "Scorecard/Score0: 7");
        Play.Shows(Play.Do("click scorecardNamesBtnsOnClick 0\nshow\n"), "Scorecard/Score0: 7");
        Play.DoesNotShow(Play.Do("tap 360 300\nwait 1.5\nshow\n"), "Scorecard/Score0: 7");
    }

    [Fact]
    public void TermsShowForStrikeDoubleTurkeySpareAndGutterball()
    {
        Play.NewPrefs();
        string show = "show\n";
        string output = Play.Start(Play.NewGame(0, 1, "Anna") + Play.Times(4, Play.Throw(Play.Strike) + show) + Play.Throw("0 1 2 3 4 5 6") + Play.Throw("7 8 9") + show + "swipe 360 100 360 700 0.3\ngutter\nroll\nwait 4\n" + show);
        // Substring(27) cuts off the 27-character prefix "Canvas/InGame/TermDisplay: ".
        string[] terms = System.Array.FindAll(output.Split('\n'), line => line.StartsWith("Canvas/InGame/TermDisplay: "));
        // The fourth strike in a row is shown as a plain STRIKE again. The 7 and then 3 pins make
        // a spare, and the gutter message gives a gutterball.
        Assert.Equal(new[] { "STRIKE!", "DOUBLE!", "TURKEY!", "STRIKE!", "SPARE!", "GUTTERBALL!" }, System.Array.ConvertAll(terms, line => line.Substring(27)));
    }

    [Fact]
    public void BallSelectionFromThePauseMenuKeepsTheChosenBall()
    {
        Play.NewPrefs();
        string select = Play.Start(Play.NewGame(0, 1, "Anna") + "click pauseGameFunction\nwait 1\nclick onClickSelectBall\nwait 1.5\nshow\n");
        Play.Shows(select, "screen: BallSelect", "SetTitle: Set 1", "OkBtn/Text: OK");
        // The sideways swipe over the balls saves ball 3; the arrow then moves to set 2, and OK
        // saves that set as group 1.
        Play.Do("swipe 200 640 400 640 0.5\nwait 2\n");
        Assert.Equal(3, PlayerPrefs.GetInt("curSelectedBall0"));
        Play.Shows(Play.Do("click onClickBallSelectArrow 1\nshow\n"), "SetTitle: Set 2");
        Play.Shows(Play.Do("click onClickBallSelectOk\nwait 1.5\nshow\n"), "screen: InGame");
        Assert.Equal(1, PlayerPrefs.GetInt("ballSelectionGroup0"));
        Assert.Equal(3, PlayerPrefs.GetInt("curSelectedBall0"));
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedAndShowsHelp()
    {
        Play.NewPrefs();
        string paused = Play.Start(Play.NewGame(0, 1, "Anna") + "swipe 360 100 360 700 0.3\nroll " + Play.Strike + "\nclick pauseGameFunction\nwait 5\nshow\n");
        // After the pause only the Pause screen is active, and no further screen line follows it.
        Assert.Equal("screen: Pause\n", paused.Substring(paused.IndexOf("screen:")));
        string resumed = Play.Do("back\nwait 1\nshow\n");
        Play.Shows(resumed, "screen: InGame");
        // The paused strike appears on the scorecard only once the game has run for 3 more seconds
        // after resuming.
        Play.DoesNotShow(resumed, "Score0: X");
        Play.Shows(Play.Do("wait 3\nshow\n"), "Score0: X");
        Play.Shows(Play.Do("click pauseGameFunction\nwait 1\nclick onClickHelp\nwait 1\nshow\n"), "screen: Help");
        Play.Shows(Play.Do("tap 360 640\nwait 1\nshow\n"), "screen: InGame");
    }

    [Fact]
    public void SettingsTurnSoundOffAndOnAndKeepTheMusicVolume()
    {
        Play.NewPrefs();
        Play.Start("wait 1\nclick switchScreen Settings\nwait 1\nclick onSoundEnabledToggle false\nclick onMusicSliderValueChange 0.2\nback\nwait 1\n");
        // The default given for each key tells a saved value apart from one never written.
        Assert.Equal(0, PlayerPrefs.GetInt("soundEnabled", 1));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("musicVol", 0f));
        string silent = Play.Do(Play.NewGame(0, 1, "Anna") + Play.Throw(Play.Strike));
        Assert.DoesNotContain("sound: ball plays", silent);
        // With sound off the ball plays nothing, while the rolling sound still plays, at volume 0.
        Assert.Contains("plays ballRolling at volume 0\n", silent);
        string sound = Play.Do("click pauseGameFunction\nwait 1\nclick switchScreen Settings\nwait 1\nclick onSoundEnabledToggle true\nback\nwait 1\nshow\nback\nwait 1\n" + Play.Throw(Play.Strike));
        Play.Shows(sound, "screen: Pause");
        Assert.Contains("sound: ball plays strikeCheersSounds", sound);
        // A new start reads back the saved music volume of 0.2.
        Assert.Equal("sound: music plays musicTracks1 at volume 0.2\n", Play.Start("wait 0.1\n"));
    }

    [Fact]
    public void HighScoresKeepTheBestFiveInOrderWithANewEqualScoreFirst()
    {
        Play.NewPrefs();
        string[] names = { "Old", "B", "C", "D", "E" };
        for (int k = 0; k < 5; k++)
        {
            // Seeds the table with 300, 250, 200, 150 and 100.
            PlayerPrefs.SetInt("highscoresVal" + k, 300 - 50 * k);
            PlayerPrefs.SetString("highscoresName" + k, names[k]);
        }
        Play.Start(Play.NewGame(0, 1, "New") + Play.Times(12, Play.Throw(Play.Strike)));
        string table = Play.Do("click switchScreen HighScores\nwait 1.5\nshow\n");
        // The new 300 goes ahead of the old equal 300, and the 100 drops off the five-row table.
        Play.Shows(table, "HighScores/Texts: New :  300\\nOld :  300\\nB :  250\\nC :  200\\nD :  150");
    }

    [Fact]
    public void StatsResetOnlyAfterTheConfirmation()
    {
        Play.NewPrefs();
        PlayerPrefs.SetInt("totalStrikesVal", 4);
        PlayerPrefs.SetInt("totalSparesVal", 3);
        PlayerPrefs.SetInt("totalThrowsVal", 30);
        PlayerPrefs.SetInt("totalGamesPlayed", 1);
        PlayerPrefs.SetInt("totalScore", 120);
        PlayerPrefs.SetInt("bestScore", 120);
        string stats = "STRIKES :  4\\nSPARES :  3\\nTHROWS :  30\\nGAMES PLAYED :  1\\nAVERAGE SCORE :  120\\nBEST SCORE :  120";
        Play.Shows(Play.Start("wait 1\nclick switchScreen Stats\nwait 1\nshow\n"), stats);
        string asked = Play.Do("click askResetStats\nwait 1\nshow\nclick messageBoxOnCancel\nwait 1.5\nshow\n");
        // Cancelling leaves the stats as they were.
        Play.Shows(asked, "MessageBox/Text: ARE YOU SURE YOU WANT TO RESET THE STATS?", "CancelBtn/Text: CANCEL", "YesBtn/Text: YES", stats);
        string reset = Play.Do("click askResetStats\nwait 1\nclick messageBoxOnYes\nwait 1.5\nshow\n");
        // With no games played the average shows "- -", and totalScore is saved as 0.
        Play.Shows(reset, "screen: Stats", "Stats/Texts: STRIKES :  0\\nSPARES :  0\\nTHROWS :  0\\nGAMES PLAYED :  0\\nAVERAGE SCORE :  - -\\nBEST SCORE :  0");
        Assert.Equal(0, PlayerPrefs.GetInt("totalScore", -1));
    }

    [Fact]
    public void RestartAfterTheConfirmationBeginsTheGameAnew()
    {
        Play.NewPrefs();
        Play.Start(Play.NewGame(0, 1, "Anna") + Play.Throw(Play.Strike) + Play.Throw("0 1 2"));
        string restarted = Play.Do("click pauseGameFunction\nwait 1\nclick askRestartGame\nwait 1\nclick messageBoxOnYes\nwait 1.5\nclick onClickScorecardArrow\nwait 1\nshow\n");
        Play.Shows(restarted, "screen: InGame", "NameBtn0/Text: Anna");
        // After the restart the card has no score cells, and the next five-pin throw fills the
        // first cell.
        Assert.DoesNotContain("Scorecard/Score", restarted);
        Play.Shows(Play.Do("tap 360 300\nwait 1.5\n" + Play.Throw("0 1 2 3 4") + "show\n"), "Scorecard/Score0: 5");
        // A restart during the CPU's turn: the CPU does not throw in the new game.
        Play.Do("click setGameMode 1\nclick setPlayerCount 2\nclick switchScreen EnterName\nwait 1\nclick startGame\nwait 1\n" + Play.Throw() + Play.Throw() + "wait 3.5\nclick pauseGameFunction\nwait 1\nclick askRestartGame\nwait 1\nclick messageBoxOnYes\n");
        Assert.DoesNotContain("ballRolling", Play.Do("wait 5\n"));
    }

    [Fact]
    public void QuitAfterTheConfirmationGoesBackToTheMainMenu()
    {
        Play.NewPrefs();
        string cancelled = Play.Start(Play.NewGame(0, 1, "Anna") + "click pauseGameFunction\nwait 1\nclick askQuitGame\nwait 1\nshow\nclick messageBoxOnCancel\nwait 1.5\nshow\n");
        Play.Shows(cancelled, "MessageBox/Text: ARE YOU SURE YOU WANT TO QUIT THE GAME?", "screen: Pause");
        string quit = Play.Do("click askQuitGame\nwait 1\nclick messageBoxOnYes\nwait 1.5\nshow\n");
        Assert.Equal("screen: MainMenu\n", quit);
        // Quit during the CPU's turn, or before the person's scorecard closes: the CPU throws no more.
        string cpuGame = "click setGameMode 1\nclick setPlayerCount 2\nclick switchScreen EnterName\nwait 1\nclick startGame\nwait 1\n" + Play.Throw("0 1 2") + Play.Throw("3");
        string quitGame = "click pauseGameFunction\nwait 1\nclick askQuitGame\nwait 1\nclick messageBoxOnYes\nwait 8\n";
        Play.Do(cpuGame + "wait 3.5\n");
        Assert.DoesNotContain("ballRolling", Play.Do(quitGame));
        Play.Do(cpuGame);
        Assert.DoesNotContain("ballRolling", Play.Do(quitGame));
    }

    [Fact]
    public void BackGoesBetweenTheScreensAndClosesTheGameAfterTheConfirmation()
    {
        Play.NewPrefs();
        string menu = "wait 1\nshow\n";
        string output = Play.Start("wait 1\nclick switchScreen ModeSelect\nwait 1\nback\n" + menu + "click switchScreen About\nwait 1\nback\n" + menu + "click switchScreen ModeSelect\nwait 1\nclick setGameMode 0\nclick setPlayerCount 2\nclick switchScreen EnterName\nwait 1\nback\n" + menu + "back\n" + menu + "click switchScreen HighScores\nwait 1\nback\n" + menu + "back\nwait 1\nclick messageBoxOnYes\nwait 1\nshow\n");
        // From the main menu, back asks for confirmation, and the yes ends the application; the
        // commands after the quit print nothing.
        Assert.Equal("screen: MainMenu\nscreen: MainMenu\nscreen: ModeSelect\nscreen: MainMenu\nscreen: MainMenu\napplication quit\n", output.Substring(output.IndexOf("screen:")));
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndOkReturnsToTheNameScreen()
    {
        Play.NewPrefs();
        // "type 1" with no name sets an empty name, and the start is refused.
        string refused = Play.Start("wait 1\nclick setGameMode 0\nclick setPlayerCount 1\nclick switchScreen EnterName\nwait 1\ntype 1\nclick startGame\nwait 1\nshow\n");
        Play.Shows(refused, "screen: MessageBox", "MessageBox/Text: PLEASE ENTER THE PLAYER NAMES.", "OkBtn/Text: OK");
        Play.Shows(Play.Do("click messageBoxOnCancel\nwait 1.5\nshow\n"), "screen: EnterName");
    }

    [Fact]
    public void TheRatingPromptOpensTheStoreAndTheAboutLinksOpen()
    {
        Play.NewPrefs(rated: false);
        string start = string.Empty;
        // The rating prompt does not show on every start, so the test starts again, up to 500
        // times, until it appears.
        for (int tries = 0; tries < 500 && !start.Contains("screen: MessageBox"); tries++)
        {
            start = Play.Start("wait 1.5\nshow\n");
        }
        Play.Shows(start, "CancelBtn/Text: LATER", "YesBtn/Text: RATE NOW");
        Assert.Contains("open url: market://details?id=", Play.Do("click messageBoxOnYes\nwait 1\n"));
        // Choosing yes opens the store and saves the rated flag.
        Assert.Equal(1, PlayerPrefs.GetInt("userRatedv1.1"));
        string links = Play.Do("click switchScreen About\nwait 1\nclick goToTorvevanGamesSite\nclick goToFacebook\nclick goToTwitter\nclick goToGMG\n");
        // Splitting on the marker gives one more part than the number of links opened, so four
        // links were opened.
        Assert.Equal(4, links.Split("open url: ").Length - 1);
    }

    [Fact]
    public void TenPressesOfTheHiddenButtonEndTheGameAfterOneFrame()
    {
        Play.NewPrefs();
        string cheat = Play.Start("wait 1\n" + Play.Times(10, "click onClickCheatBtn\n") + "wait 1\nshow\nclick messageBoxOnCancel\nwait 1.5\n");
        Play.Shows(cheat, "MessageBox/Text: CHEAT ENABLED!");
        // After the cheat, a two-player game ends after two frames of two throws each.
        string game = Play.Do(Play.NewGame(0, 2, "Anna", "Ben") + Play.Times(2, Play.Throw("0 1 2") + Play.Throw("3")) + "wait 1\nshow\n");
        Play.Shows(game, "screen: GameOver");
    }
}
