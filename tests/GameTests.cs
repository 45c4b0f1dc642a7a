/*
 * Runs the whole game through Program.Main by redirecting Console input to scripted lines and
 * capturing every printed line, then matches that text or the static objects Main leaves behind.
 * Main clears the scene and counters itself, so several Play calls in one test start fresh.
 */
using System;
using System.IO;
using Xunit;

public class GameTests
{
    static string Play(string lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(lines));
        Program.Main();
        return output.ToString();
    }

    [Fact]
    public void ArrowsRunAndFace()
    {
        Play("10 leftarrow\n5");
        Assert.Equal(-5, Program.player.transform.localScale.x);
        // The unknown word is reported before any frame runs, so its skipped line comes first.
        Assert.StartsWith("skipped: fly\nplayer 0.9 0 ", Play("10 rightarrow fly"));
        Assert.Equal(5, Program.player.transform.localScale.x);
    }

    [Fact]
    public void SpaceJumpsFromTheGroundOnly() =>
        Assert.Matches("^sound: jump\n.*\n.*\n.* 2.38 .*\nplayer 0 0 ", Play("space\n10\n10 space\n100"));

    [Fact]
    public void CameraFollowsBetweenHeightsZeroAndTwelve() =>
        Assert.Matches("1.38 .* 0 1.38 .*\n.*\nplayer -11.9 -1.27 .* -11.9 0 ", Play("space\n10\n100\n120 leftarrow"));

    [Fact]
    public void EnemyPatrolsItsPlatform()
    {
        // Two separate runs with no keys check the enemy's x and the way it faces.
        Assert.Matches("-3.64 facing 1 .*\n.*-4.04 facing -1 ", Play("60\n20"));
        Assert.Matches("facing 1 win True\n.*facing 1 ", Play("49\n144 rightarrow\n1"));
    }

    [Fact]
    public void EnemyTouchHurtsTwentyAndZeroHealthRespawns() =>
        Assert.Matches("h 80 .*\n.*h 60 .*\n.*h 40 .*\n.*h 20 .*\nplayer 0 0 health 100 ", Play("50 leftarrow\n100\n150\n100\n150"));

    [Fact]
    public void HealthBarShowsHealthOverAHundred() => Assert.Contains("health 80 bar 0.8 ", Play("50 leftarrow"));

    [Fact]
    public void DeathBorderRespawns() => Assert.Matches("-12 -8.42 .*\nplayer 0 0 ", Play("120 leftarrow\n40\n20"));

    [Fact]
    public void GemsCountOncePlayAndLeave() => Assert.Matches("^(sound: gem\n){2}.* gems 2 .*\n.* gems 2 ", Play("30 rightarrow\n40 leftarrow"));

    [Fact]
    public void FourteenGemsShowTheWinPanelAndStopTime() => Assert.Matches("14.3 0 .* gems 14 .* True\n.* 14.3 0 .* True\n$", Play("160 rightarrow\n20 rightarrow"));

    [Fact]
    public void EscapeAndExitEndTheRun()
    {
        // The pattern allows exactly one state line, so the run ends after the escape line and the
        // rightarrow line never plays.
        Assert.Matches("^player 0 0 .*\n$", Play("escape\n10 rightarrow"));
        // The first exit is skipped because the win panel is hidden; the second comes after all
        // gems are collected.
        Assert.Matches("^skipped: exit\n(.*\n)*.*gem\n.*True\n.*True\n$", Play("exit\n160 rightarrow\nexit\nleftarrow"));
    }

    /// <summary>
    /// The gizmos word sends OnDrawGizmos before the line's single frame runs.
    /// </summary>
    [Fact]
    public void GizmosDrawTheGroundRay() => Assert.StartsWith("gizmo: 0 0 to 0 -0.3 red", Play("gizmos"));
}
