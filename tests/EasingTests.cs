/*
 * Checks every Easing.ApplyEasing type with start 2, change 3 and duration 0.5: each gives 2 at
 * time 0 and 5 at the end, Punch returns to 2 and leaves it midway, and Linear gives 3.5 at half
 * time.
 */
using System;
using Xunit;

public class EasingTests
{
    [Fact]
    public void EveryEaseGoesFromStartToStartPlusChange_PunchComesBack()
    {
        foreach (EASE_TYPE type in Enum.GetValues(typeof(EASE_TYPE)))
        {
            float end = type == EASE_TYPE.Punch ? 2f : 2f + 3f;
            Assert.Equal(2f, Easing.ApplyEasing(type, 2f, 3f, 0f, 0.5f), 4);
            Assert.Equal(end, Easing.ApplyEasing(type, 2f, 3f, 0.5f, 0.5f), 4);
        }
        Assert.NotEqual(2f, Easing.ApplyEasing(EASE_TYPE.Punch, 2f, 3f, 0.05f, 0.5f));
        Assert.Equal(3.5f, Easing.ApplyEasing(EASE_TYPE.Linear, 2f, 3f, 0.25f, 0.5f), 4);
    }
}
