/*
 * Checks that the shared game opens its main menu in the Start state with textures already loaded,
 * and that clicking the ClickHere button switches the menu to Main.
 */
using MeltaTix;
using Xunit;

namespace ElvesOfLorien.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        readonly GameFixture fixture;
        public StartTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void TheGameStartsOnTheTitleAndTheStartButtonOpensTheMainMenu()
        {
            MainMenu menu = Play.Field<MainMenu>(fixture.Game, "mainMenu");
            Assert.NotNull(Storage.TexIconSwordSmall);
            Assert.Equal(MainMenu.MenuState.Start, menu.State);

            var input = new PlayerInput();
            Button start = Play.Field<Button>(menu, "ClickHere");
            // A single press-and-release at the button's position is enough to change state.
            Play.Click(input, start.Position, () => menu.Update(Play.Time, input));

            Assert.Equal(MainMenu.MenuState.Main, menu.State);
        }
    }
}
