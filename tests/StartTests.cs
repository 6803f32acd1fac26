using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartSeedsANewPlayer()
        {
            Game.Start("LoadingScene");

            Assert.Equal(95, Game.Player.Life, 1);
            Assert.Equal(15, Game.Player.Money);
            Assert.Equal("Apple", Assert.Single(Game.Player.CollectedFood).name);
            Assert.True(Game.Player.FirstGame);
        }
    }
}
