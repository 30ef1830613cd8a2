using Xunit;

public class SmokeTest : Play
{
    [Fact]
    public void MainMenuOpensLevelSelect()
    {
        Load("Main Menu");
        Do("click Play", "wait 1");
        Assert.Equal("Level Select", Scene);
        Assert.Equal("The Yard", Text("Title"));
    }
}
