/*
 * Starts the app through the console phone and checks that the menu page is the frame's first page
 * and that each of its five buttons opens the matching page with that same menu instance behind
 * it. UseConsole, which the other test classes import statically, swaps the console's input for
 * scripted message-box answers and its output for a writer the test reads back.
 */
using System;
using System.IO;
using MemoMosaic;
using PhoneHost;
using Xunit;

// The phone's stand-in keeps Application.Current and the console as static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MemoMosaic.Tests
{
    public class StartTests
    {
        /// <summary>The user's answers to message boxes, and what the app writes in reply.</summary>
        internal static StringWriter UseConsole(string input = "")
        {
            var output = new StringWriter();
            System.Console.SetIn(new StringReader(input));
            System.Console.SetOut(output);
            return output;
        }

        [Fact]
        public void StartShowsTheMenuAndEachButtonOpensItsPageWithTheMenuBehind()
        {
            UseConsole();
            App app = Phone.Start();

            Assert.Same(app.RootFrame, app.RootVisual);
            var menu = Assert.IsType<MainPage>(Phone.CurrentPage);
            foreach (var (button, page) in new[] { ("Easy", typeof(EasyPage)), ("Normal", typeof(NormalPage)),
                ("Hard", typeof(HardPage)), ("About", typeof(About)), ("Help", typeof(Help)) })
            {
                Phone.Run("tap " + button);
                Assert.IsType(page, Phone.CurrentPage);
                // Going back through the frame skips PressBackKey, so no page's OnBackKeyPress
                // runs and no question reads input.
                app.RootFrame.GoBack();
                Assert.Same(menu, Phone.CurrentPage);
            }
        }
    }
}
