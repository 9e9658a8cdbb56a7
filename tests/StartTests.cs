using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashFadesTheWordsInOneByOneThenLoadsTheMenuLevel()
    {
        Play.Launch();
        string log = Play.Run("0.3 show word01", "0.3 show word04", "2 show word07", "8 show Main Camera");
        Assert.Contains("show word01: at (-420, 60, 0) sprite \"\" alpha 0.", log);
        Assert.Contains("show word04: at (0, 60, 0) sprite \"\" alpha 0 ", log);
        Assert.Contains("show word07: at (420, 60, 0) sprite \"\" alpha 1 ", log);
        Assert.NotNull(Play.Obj("Init"));
        Assert.Null(Play.Obj("word01"));
    }
}
