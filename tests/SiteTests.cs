/*
 * Checks that the started site answers Default.aspx with status 200 and an X-AspNet-Version
 * header.
 */
using Xunit;

[Collection("site")]
public class SiteTests
{
    [Fact]
    public void TheStartedSiteAnswersThroughMonosAspNet()
    {
        var b = new Browser();
        b.Get("Default.aspx");
        Assert.Equal(200, (int)b.Response.StatusCode);
        Assert.True(b.Response.Headers.Contains("X-AspNet-Version"));
    }
}
