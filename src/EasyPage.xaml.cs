/*
 * Builds and runs a 3 by 3 colour puzzle page. The constructor fills each row with red, orange and
 * green in random order, then picks one target colour shown in a swatch at the bottom under a grey
 * pin image. Each cell is a borderless Button laid over a coloured Border at the same margin: the
 * button's Tag holds the colour number 1 to 3 and the border's Tag holds the colour name. A click
 * advances every cell in the clicked row and column one step, then counts the borders whose name
 * matches the target. When all nine match, a message is shown and the page navigates to a fresh
 * copy of itself, and OnNavigatedTo drops the won copy from the back stack.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace MemoMosaic
{
    public partial class EasyPage : PhoneApplicationPage
    {
        /// <summary>
        /// Indexed [row, column]; each Border shows a cell's colour and sits under the Button at
        /// the same index.
        /// </summary>
        Border[,] borders = new Border[3, 3];
        Button[,] buttons = new Button[3, 3];
        /// <summary>
        /// Target swatch, replaced in the constructor; its Tag is the colour name every grid border
        /// must reach to win.
        /// </summary>
        Border border = new Border();
        Image img_gray = new Image();
        /// <summary>
        /// Number of matching cells, counted up during a click and set back to zero after the win
        /// check.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Shared by every GetRandomArray call instead of a new generator per call.
        /// </summary>
        Random random = new Random();

        public EasyPage()
        {
            InitializeComponent();

            for (int i = 0; i < 3; i++)
            {
                // A permutation of 1 to 3, so each row starts with every colour exactly once.
                int[] numbers = GetRandomArray(3, 1, 3);

                for (int j = 0; j < 3; j++)
                {
                    //setup buttons
                    buttons[i, j] = new Button();
                    buttons[i, j].Height = 100;
                    buttons[i, j].Width = 100;
                    // Encodes the cell position as "row&col", e.g. "1&2". MyButtons_Click reads
                    // the digits back at index 0 and 2, which holds only while both indexes are
                    // single digits.
                    buttons[i, j].Name = i.ToString() + "&" + j.ToString();
                    // Overwritten by the switch below with the cell's colour number.
                    buttons[i, j].Tag = 1;
                    buttons[i, j].BorderThickness = new Thickness(0);
                    // Each column steps 116 pixels right and each row 116 down, keeping left+right
                    // at 380 and top+bottom at 650. Cell (1,2): left 74+232=306, top 216, right
                    // 74, bottom 434.
                    buttons[i, j].Margin = new Thickness(74 + 116 * j, 100 + 116 * i, 306 - 116 * j, 550 - 116 * i);
                    buttons[i, j].Click += new RoutedEventHandler(MyButtons_Click);
                    //setup border
                    borders[i, j] = new Border();
                    borders[i, j].Height = 76;
                    borders[i, j].Width = 76;
                    // Colour numbers map 1 to Red, 2 to Orange and 3 to Green, the same mapping
                    // used for the target and in ChangeColors.
                    switch (numbers[j])
                    {
                        case 1:
                            buttons[i, j].Tag = 1;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                            borders[i, j].Tag = "Red";
                            break;
                        case 2:
                            buttons[i, j].Tag = 2;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 239, 175, 62));
                            borders[i, j].Tag = "Orange";
                            break;
                        case 3:
                            buttons[i, j].Tag = 3;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 109, 175, 76));
                            borders[i, j].Tag = "Green";
                            break;
                    }

                    // Same margin as the button, so the border lies under it.
                    borders[i, j].Margin = new Thickness(74 + 116 * j, 100 + 116 * i, 306 - 116 * j, 550 - 116 * i);
                    borders[i, j].Opacity = .8;

                    // The border is added before its button, so the button is drawn above it and
                    // takes the taps.
                    ContentPanel.Children.Add(borders[i, j]);
                    ContentPanel.Children.Add(buttons[i, j]);//add buttons to the ContentPanel
                }
            }

            // One value from 1 to 3 chooses the target colour.
            int[] targetColor = GetRandomArray(1, 1, 3);

            border = new Border();
            border.Height = 76;
            border.Width = 76;
            switch (targetColor[0])
            {
                case 1:
                    border.Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                    border.Tag = "Red";
                    break;
                case 2:
                    border.Background = new SolidColorBrush(Color.FromArgb(255, 239, 175, 62));
                    border.Tag = "Orange";
                    break;
                case 3:
                    border.Background = new SolidColorBrush(Color.FromArgb(255, 109, 175, 76));
                    border.Tag = "Green";
                    break;
            }
            border.Margin = new Thickness(306, 600, 74, 28);
            border.Opacity = .8;
            // The grey pin is added after the target swatch, so it is drawn on top of it.
            img_gray.Height = 31;
            img_gray.Width = 20;
            img_gray.Source = new BitmapImage(new Uri("pin_gray.png", UriKind.Relative));
            img_gray.Margin = new Thickness(320, 615, 116, 77);
            ContentPanel.Children.Add(border);
            ContentPanel.Children.Add(img_gray);

        }

        /// <summary>
        /// Fills an array with Number distinct values from minNum to maxNum inclusive, using
        /// rejection. A draw that equals any earlier value is discarded and that slot is drawn
        /// again. Number must not exceed maxNum - minNum + 1, or some slot can never be filled and
        /// the loop never ends. With (3,1,3) the result is a permutation such as {2,3,1}.
        /// </summary>
        public int[] GetRandomArray(int Number, int minNum, int maxNum)
        {
            int j;
            int[] values = new int[Number];
            Random r = random;
            for (int i = 0; i < Number; i++)
            {
                // Next excludes its upper bound, hence maxNum + 1.
                int iNextNumber = r.Next(minNum, maxNum + 1);
                int repeats = 0;
                for (j = 0; j < i; j++)
                {
                    if (values[j] == iNextNumber)
                    {
                        repeats++;
                    }

                }
                // On a repeat, i-- cancels the loop's i++, so the same slot is drawn again.
                if (repeats == 0)
                    values[i] = iNextNumber;
                else
                    i--;

            }
            return values;
        }
        //the event for buttons.
        public void MyButtons_Click(Object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // Name "2&0" gives row 2 from index 0 and column 0 from index 2.
            int button_i = int.Parse(button.Name.Substring(0, 1));
            int button_j = int.Parse(button.Name.Substring(2, 1));

            // The nested scan calls ChangeColors exactly once, with the clicked cell's own
            // indexes.
            for(int row = 0; row < 3; row++)
            {
                for(int col = 0; col < 3; col++)
                {
                    if (row == button_i && col == button_j)
                    {
                        ChangeColors(row, col);
                    }
                }
            }
            // The Tags are compared as objects, so this is a reference test. It matches because
            // every tag is set from identical string literals, which C# interns into one instance.
            for (int row = 0; row < 3; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    if (borders[row, col].Tag == border.Tag)
                    {
                        count++;
                    }
                }
            }
           
            
            // All nine cells share the target colour.
            if (count == 9)
            {
                // A one-button message box, so closing it with its button returns OK and reloads
                // the page with a new random board.
                MessageBoxResult result = MessageBox.Show("Congratulations!");

                if (result == MessageBoxResult.OK)
                {
                    NavigationService.Navigate(new Uri("/EasyPage.xaml", UriKind.Relative));
                }
            }
            // Reset so the next click counts from zero.
            count = 0;
        }

        /// <summary>
        /// Advances each cell in row or col by one colour step; the crossing cell changes once. The
        /// button Tag goes 1→2→3 and 3 wraps to 1, and the switch then sets the border's colour and
        /// name to match. Clicking (0,1) changes (0,0), (0,1), (0,2), (1,1) and (2,1): an Orange
        /// cell becomes Green and a Green cell becomes Red.
        /// </summary>
        private void ChangeColors(int row, int col)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (i == row || j == col)
                    {
                        // Tag holds a boxed int, so it is read back through ToString and
                        // int.Parse.
                        buttons[i, j].Tag = int.Parse(buttons[i, j].Tag.ToString()) + 1;
                        if (int.Parse(buttons[i, j].Tag.ToString()) > 3)
                        {
                            buttons[i, j].Tag = 1;
                        }
                        switch (buttons[i, j].Tag.ToString())
                        {
                            case "1":
                                buttons[i, j].Tag = 1;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                                borders[i, j].Tag = "Red";
                                break;
                            case "2":
                                buttons[i, j].Tag = 2;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 239, 175, 62));
                                borders[i, j].Tag = "Orange";
                                break;
                            case "3":
                                buttons[i, j].Tag = 3;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 109, 175, 76));
                                borders[i, j].Tag = "Green";
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves for the previous page only after the user confirms with OK.
        /// </summary>
        private void btn_Return_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure to return the main menu?", "Oops!", MessageBoxButton.OKCancel);

            if (result == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // Asks before leaving; on OK the page navigates back itself.
            MessageBoxResult result = MessageBox.Show("Are you sure to return the main menu?", "Oops", MessageBoxButton.OKCancel);

            if (result == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }

            // Cancelled in every case, so the system never performs its own back navigation; on
            // OK, GoBack above has already done it.
            e.Cancel = true;
            base.OnBackKeyPress(e);
        }

        /// <summary>
        /// A fresh board after a win takes the won board's place, so GoBack still reaches the menu.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // First() is the newest back-stack entry, so a match means the page just left was the
            // finished board.
            if (NavigationService.BackStack.First().Source.OriginalString == "/EasyPage.xaml")
                NavigationService.RemoveBackEntry();
            base.OnNavigatedTo(e);
        }
    }
}
