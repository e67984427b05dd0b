/*
 * Checks the scoring through whole games: per-throw marks, running frame totals, strike and spare
 * bonuses, the tenth frame's bonus throws and when the turn passes.
 */
using Xunit;

/// <summary>The scoring rules that the games rest on.</summary>
public class RulesTests
{
    [Fact]
    public void StrikesAndSparesTakeTheirBonusesAndOpenFramesTheirPins()
    {
        Play.NewPrefs();
        // An empty pin list knocks down nothing, so the strike after it in frame 9 counts as a
        // spare.
        string[] rolls = { Play.Strike, "0 1 2 3 4 5 6", "7 8 9", "0 1 2", "3 4 5 6", Play.Strike, Play.Strike, "0 1", "2 3 4", "0 1 2 3 4", "5 6 7 8 9", Play.Strike, string.Empty, Play.Strike, "0 1 2 3 4 5", "6 7 8 9" };
        string game = Play.NewGame(0, 1, "Anna");
        foreach (string pins in rolls)
        {
            game += Play.Throw(pins);
        }
        string card = Play.Start(game + "show\n");
        string[] marks = { "X", "-", "7", "/", "3", "4", "X", "-", "X", "-", "2", "3", "5", "/", "X", "-", "0", "/", "6", "/" };
        // 20 = 10 + 7 + 3. Frame 4 adds 22 (X X 2), making 62. Frame 8 adds 20 (X, 0, 10), making
        // 122.
        int[] totals = { 20, 33, 40, 62, 77, 82, 102, 122, 138 };
        for (int k = 0; k < marks.Length; k++)
        {
            Play.Shows(card, "Scorecard/Score" + k + ": " + marks[k]);
        }
        for (int k = 0; k < totals.Length; k++)
        {
            Play.Shows(card, "Scorecard/Total" + k + ": " + totals[k]);
        }
        // The tenth frame's 6 / 4 makes 14, so the final score is 138 + 14 = 152.
        Play.Shows(Play.Do(Play.Throw("0 1 2 3") + "wait 1\nshow\n"), "YOUR FINAL SCORE\\n\\n<size='110'>152</size>");
    }

    [Fact]
    public void TheTenthFrameKeepsTheTurnUntilItsBonusThrowsAreDone()
    {
        Play.NewPrefs();
        string turn = "tap 360 300\nwait 1\nshow\n";
        string tenth = Play.Start(Play.NewGame(0, 2, "Anna", "Ben") + Play.Times(18, Play.Throw(Play.Strike)) + Play.Times(3, Play.Throw(Play.Strike) + turn));
        string[] names = System.Array.FindAll(tenth.Split('\n'), line => line.StartsWith("Canvas/InGame/CurTurnDisplay/Name: "));
        // The turn stays through both tenth-frame bonus throws, then passes to the second player.
        // Substring(35) drops the name line's prefix.
        Assert.Equal(new[] { "Anna", "Anna", "Ben" }, System.Array.ConvertAll(names, line => line.Substring(35)));
        string end = Play.Do(Play.Throw("0 1 2") + Play.Throw("3 4 5 6") + "wait 1\nshow\n");
        // The second player's score: 7 × 30 + 23 + 17 + 7 = 257.
        Play.Shows(end, "<size='50'>Anna :  300\\nBen :  257</size>\\n\\n\\nTHE WINNER IS\\n<size='100'>Anna</size>");
    }
}
