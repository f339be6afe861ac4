/*
 * Checks that a fresh launch shows the start screen without the main screen, progress of one in
 * thirty with a matching bar fill, and the version label.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : World
{
    [Fact]
    public void OpensOnTheStartScreenWithProgressAndVersion()
    {
        Start();
        Assert.NotNull(Find("startScreen"));
        Assert.Null(Find("mainScreen"));
        Assert.Equal("1 / 30", TextOf("progressMadeText"));
        Assert.Equal(1f / 30, Find("progressBarFill").GetComponent<Image>().fillAmount, 4);
        Assert.Equal("1.0.0", TextOf("VersionNumberDisplay"));
    }
}
