/*
 * Plays each level through the console phone from a fresh start. Open finds the level's
 * ContentPanel and splits its Borders into the tiles and, as the last one, the target, and keeps
 * only the buttons whose names hold '&', the row&column tile buttons. To put a board into a known
 * state, the tests write a colour number (index in Colours plus one) into each button's Tag and a
 * colour name into each tile's Tag, then tap and read the tiles' names back. Message-box answers
 * come from the input given to UseConsole.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using PhoneHost;
using Xunit;
using static MemoMosaic.Tests.StartTests;

namespace MemoMosaic.Tests
{
    public class GameTests
    {
        /// <summary>
        /// A level with n colours uses the first n of these; a colour's number is its index plus
        /// one, so Red is 1 and Purple 4.
        /// </summary>
        static readonly string[] Colours = { "Red", "Orange", "Green", "Purple" };

        /// <summary>A level opened from the menu; its tiles and their buttons row by row, then the target.</summary>
        static (PhoneApplicationPage Page, Border[] Tiles, Button[] Buttons, Border Target) Open(string level)
        {
            Phone.Start();
            Phone.Run("tap " + level);
            var panel = (Panel)Phone.CurrentPage.FindName("ContentPanel");
            var borders = panel.Children.OfType<Border>().ToArray();
            var buttons = panel.Children.OfType<Button>().Where(button => button.Name.Contains('&')).ToArray();
            // borders[..^1] is every Border but the last, so this relies on the target being the
            // panel's last Border and on tiles and buttons both lying in row order.
            return (Phone.CurrentPage, borders[..^1], buttons, borders[^1]);
        }

        /// <summary>
        /// Every tile shows the target but those in row 0 and column 0, which are one colour short of
        /// it, so that a tap on 0&0 wins.
        /// </summary>
        static void OneTapFromWinning(Border[] tiles, Button[] buttons, Border target, int size, int colours)
        {
            int goal = Array.IndexOf(Colours, target.Tag) + 1;
            for (int k = 0; k < tiles.Length; k++)
            {
                // k / size is the row and k % size the column; with size 3, k = 4 is row 1, column
                // 1 and not crossed, while k = 3 is row 1, column 0 and crossed.
                bool crossed = k / size == 0 || k % size == 0;
                // A crossed button gets the colour one before the goal, wrapping at 1: with 3
                // colours, goal 1 (Red) gives 3 and goal 2 gives 1, so a single step lands on the
                // goal.
                buttons[k].Tag = crossed ? (goal == 1 ? colours : goal - 1) : goal;
                // Crossed tiles get no colour name, so the board can only match the target after
                // the tap of 0&0, which moves exactly row 0 and column 0.
                tiles[k].Tag = crossed ? null : target.Tag;
            }
        }

        [Theory]
        [InlineData("Easy", 3, 3, new[] { "Green", "Orange", "Red" })]
        [InlineData("Normal", 4, 3, new[] { "Green", "Orange", "Red", "Red" })]
        [InlineData("Hard", 4, 4, new[] { "Green", "Orange", "Purple", "Red" })]
        public void PlayingALevelMovesTheTappedRowAndColumnAndAWinStartsAFreshBoardInItsPlace(string level, int size, int colours, string[] row)
        {
            var output = UseConsole("ok\n");
            var (page, tiles, buttons, target) = Open(level);
            Assert.Equal(size * size, tiles.Length);
            Assert.Contains(target.Tag, Colours.Take(colours));
            // Each row, sorted by name, must hold exactly the given colours; in Normal, for
            // example, every row has Green, Orange and two Reds.
            for (int i = 0; i < size; i++)
                Assert.Equal(row, tiles.Skip(i * size).Take(size).Select(tile => (string)tile.Tag).OrderBy(tag => tag));

            // The tapped tile shows the last colour, so it wraps round to red.
            buttons[size + 2].Tag = colours;
            tiles[size + 2].Tag = Colours[colours - 1];
            var before = tiles.Select(tile => tile.Tag).ToArray();
            // "1&2" is row 1, column 2, the tile at index size + 2 that was just set to the last
            // colour.
            Phone.Run("tap 1&2");
            for (int k = 0; k < tiles.Length; k++)
            {
                bool crossed = k / size == 1 || k % size == 2;
                // The next colour wraps at the level's count: in Hard, Purple (index 3) becomes (3
                // + 1) % 4 = 0, Red, while untouched tiles must keep their names.
                Assert.Equal(crossed ? Colours[(Array.IndexOf(Colours, before[k]) + 1) % colours] : before[k], tiles[k].Tag);
            }

            OneTapFromWinning(tiles, buttons, target, size, colours);
            Phone.Run("tap 0&0");
            Assert.Contains("Congratulations!", output.ToString());
            Assert.IsType(page.GetType(), Phone.CurrentPage);
            Assert.NotSame(page, Phone.CurrentPage);
            // One Return reaching MainPage shows that the won page was not left on the back stack
            // behind the fresh one.
            Phone.Run("tap Return");
            Assert.IsType<MainPage>(Phone.CurrentPage);
        }

        [Theory]
        [InlineData("Easy", 3, 3)]
        [InlineData("Normal", 4, 3)]
        [InlineData("Hard", 4, 4)]
        public void ABoardOneTileShortOfTheTargetIsNotWon(string level, int size, int colours)
        {
            var output = UseConsole();
            var (page, tiles, buttons, target) = Open(level);
            OneTapFromWinning(tiles, buttons, target, size, colours);
            // The last tile, at size * size - 1, lies outside row 0 and column 0, so clearing its
            // name leaves it unmatched after the tap.
            tiles[^1].Tag = null;
            Phone.Run("tap 0&0");
            Assert.DoesNotContain("Congratulations!", output.ToString());
            Assert.Same(page, Phone.CurrentPage);
        }

        [Theory]
        [InlineData("Easy")]
        [InlineData("Normal")]
        [InlineData("Hard")]
        public void LeavingAGameAsksFirstAndCancelKeepsTheBoard(string level)
        {
            // One answer per question in order: "cancel" refuses the Return tap, "no" (anything
            // but ok) refuses the first back, "ok" allows the second, and "OK" is accepted too
            // because case is ignored.
            var output = UseConsole("cancel\nno\nok\nOK\n");
            var (page, tiles, _, _) = Open(level);
            var board = tiles.Select(tile => tile.Tag).ToArray();

            Phone.Run("tap Return");
            Phone.Run("back");
            Assert.Same(page, Phone.CurrentPage);
            Assert.Equal(board, tiles.Select(tile => tile.Tag));

            Phone.Run("back");
            Assert.IsType<MainPage>(Phone.CurrentPage);
            Phone.Run("tap " + level);
            Phone.Run("tap Return");
            Assert.IsType<MainPage>(Phone.CurrentPage);
            // Splitting on the question gives one part more than its occurrences, so 4 means each
            // of the four attempts to leave asked once.
            Assert.Equal(4, output.ToString().Split("Are you sure to return the main menu?").Length - 1);
        }

        [Fact]
        public void GetRandomArrayGivesDistinctValuesInsideItsRange()
        {
            UseConsole();
            foreach (Func<int, int, int, int[]> draw in new Func<int, int, int, int[]>[]
                { new EasyPage().GetRandomArray, new NormalPage().GetRandomArray, new HardPage().GetRandomArray })
            {
                // Five distinct values from 3 to 7 can only be 3 to 7 themselves, so in any order
                // they sort to this array.
                Assert.Equal(new[] { 3, 4, 5, 6, 7 }, draw(5, 3, 7).OrderBy(value => value));
                int[] some = draw(3, 1, 9);
                Assert.Equal(3, some.Distinct().Count());
                Assert.All(some, value => Assert.InRange(value, 1, 9));
            }
        }
    }
}
