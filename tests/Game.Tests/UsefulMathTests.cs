/*
 * Unit tests pin down the static UsefulMath helpers by example: percentages, chance, time and hex
 * formatting, angles, line and circle geometry, and screen rescaling. Each test only calls helpers
 * and compares results; the screen test changes the global Screen size and restores it.
 */
using UnityEngine;
using Xunit;

public class UsefulMathTests
{
    [Fact]
    public void PercentsRefuseNegativeOrEmptyTotalsAndTruncate()
    {
        // A negative part and a zero total both give 0.
        Assert.Equal(0, UsefulMath.countPercent(-1, 10));
        Assert.Equal(0, UsefulMath.countPercent(5, 0));
        // Integer percent truncates: 2 of 3 is 66.67 percent, kept as 66.
        Assert.Equal(66, UsefulMath.countPercent(2, 3));
        Assert.Equal(50f, UsefulMath.countPercentFloat(1, 2));
        Assert.Equal(0f, UsefulMath.countPercentFloat(1, -2));
    }

    [Fact]
    public void ChanceIsCertainAtTheEndsAndResolvedIn100000Steps()
    {
        Assert.False(UsefulMath.guessWithChance(0f));
        Assert.True(UsefulMath.guessWithChance(1f));
        // With 100000 steps, 0.000005 is half a step, so all 2000 draws must fail.
        for (int i = 0; i < 2000; i++) Assert.False(UsefulMath.guessWithChance(0.000005f));
    }

    [Fact]
    public void TimesAreFormattedWithoutWrappingTheLargestUnit()
    {
        Assert.Equal("00:00:00", UsefulMath.getTime(0));
        // 90061000 ms is 90061 s, or 25 h 1 min 1 s; the hours go past 24 instead of wrapping.
        Assert.Equal("25:01:01", UsefulMath.getTime(90061000));
        Assert.Equal("00:00", UsefulMath.getMinuteTime(-5));
        Assert.Equal("62:05", UsefulMath.getMinuteTime(3725000));
        // Counts truncate: 90 s is one whole minute, and 25 h is one whole day.
        Assert.Equal(1, UsefulMath.getMinuteCount(90000));
        Assert.Equal(1, UsefulMath.getDayCount(90061000));
        Assert.Equal("", UsefulMath.byteToHexStr(null));
        Assert.Equal("0AFF", UsefulMath.byteToHexStr(new byte[] { 0x0A, 0xFF }));
        Color c = UsefulMath.color256(255, 128, 0);
        Assert.Equal(0.502f, c.g, 3);
        Assert.Equal(1f, c.a);
    }

    [Fact]
    public void AnglesAreSignedAroundTheAxisAndClampedAfterOneTurn()
    {
        // Turning from forward to right around up gives +90; the reverse pair gives -90, so the
        // sign follows the direction of the turn.
        Assert.Equal(90f, UsefulMath.angleAroundAxis(Vector3.forward, Vector3.right, Vector3.up), 3);
        Assert.Equal(-90f, UsefulMath.angleAroundAxis(Vector3.right, Vector3.forward, Vector3.up), 3);
        // 400 loses a full turn and becomes 40, which lies inside 0..90; 170 is already within one
        // turn and clamps to 90.
        Assert.Equal(40f, UsefulMath.clampAngle(400f, 0f, 90f));
        Assert.Equal(90f, UsefulMath.clampAngle(170f, 0f, 90f));
        Assert.Equal(3f, UsefulMath.distanceFromPointToLine(new Vector3(5, 0, 3), Vector3.zero, new Vector3(5, 0, 0)), 3);
    }

    [Fact]
    public void LinesAndPointsMeetCirclesOnTheNearSide()
    {
        Vector3 p2 = new Vector3(10, 0, 0);
        // Going along x from 0 to 10, the radius-2 circle at x=5 is first met at x=3, its near
        // side.
        Assert.Equal(new Vector3(3, 0, 0), UsefulMath.intersectionOfLineAndCircle(Vector3.zero, p2, new Vector3(5, 0, 0), 2));
        // A circle behind the start, one 4 off the line (more than its radius) and a negative
        // radius all return the end point p2.
        Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(Vector3.zero, p2, new Vector3(-5, 0, 0), 2));
        Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(Vector3.zero, p2, new Vector3(5, 0, 4), 2));
        Assert.Equal(p2, UsefulMath.intersectionOfLineAndCircle(Vector3.zero, p2, new Vector3(5, 0, 0), -1));

        // The result is true, so the y of 7 is left out of the distance: the flat distance 1 is
        // inside radius 5, and the point is pushed out along x to (5,0,0).
        Assert.True(UsefulMath.intersectionOfPointAndCircle(new Vector3(1, 7, 0), Vector3.zero, 5, out Vector3 pushed));
        Assert.Equal(new Vector3(5, 0, 0), pushed);
        Assert.False(UsefulMath.intersectionOfPointAndCircle(new Vector3(6, 0, 0), Vector3.zero, 5, out Vector3 kept));
        Assert.Equal(new Vector3(6, 0, 0), kept);

        Plane ground = new Plane(Vector3.up, Vector3.zero);
        Assert.Equal(new Vector3(2, 0, 3), UsefulMath.planeRayIntersection(ground, new Ray(new Vector3(2, 10, 3), Vector3.down)));
        Assert.True(UsefulMath.compareOnVector(new Vector3(0, 0, 5), new Vector3(0, 0, 1), Vector3.forward) > 0);
    }

    [Fact]
    public void ScreenPositionsAreCountedIn640HighLogicalPixels()
    {
        int w = Screen.width, h = Screen.height;
        // Screen size is global, so finally puts it back for other tests.
        try
        {
            Screen.width = 1920; Screen.height = 1080;
            // Positions scale by 640/height: 960 and 540 times 640/1080 give 568.9 and 320.
            Assert.Equal(568.9f, UsefulMath.recountOnScreen(new Vector3(960, 540, 0)).x, 1);
            Assert.Equal(320f, UsefulMath.recountOnScreen(new Vector3(960, 540, 0)).y, 3);
            Screen.width = 600; Screen.height = 800;
            Assert.Equal(1.5f, UsefulMath.getRealAspect());
        }
        finally { Screen.width = w; Screen.height = h; }
    }
}
