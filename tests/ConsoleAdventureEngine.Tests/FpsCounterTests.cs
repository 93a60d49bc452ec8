/*
 * Four 0.25 s frames make exactly one second, giving 4; eight 0.125 s frames fill the next second,
 * giving 8.
 */
using Xunit;

public class FpsCounterTests
{
    [Fact]
    public void ValueIsTheFrameCountOfTheLastWholeSecond()
    {
        var fps = new FpsCounter();

        for (int i = 0; i < 4; i++) fps.Update(0.25f);
        Assert.Equal(4, fps.Value);

        for (int i = 0; i < 8; i++) fps.Update(0.125f);
        Assert.Equal(8, fps.Value);
    }
}
