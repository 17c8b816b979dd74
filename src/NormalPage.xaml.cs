/*
 * Builds and runs a 4 by 4 colour puzzle page in the same way as the easy board, with buttons over
 * coloured borders, a target swatch under a grey pin, and row-and-column colour cycling on each
 * click. Setup draws colour numbers 1 to 4, where 4 is shown as Red with button Tag 1, so each row
 * starts with two red cells. Later clicks only cycle Tags 1 to 3. When all sixteen border names
 * match the target, a message is shown and the page reloads a fresh copy of itself, and
 * OnNavigatedTo removes the won copy from the back stack.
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
using System.Windows.Threading;
using System.Windows.Resources;
using System.Windows.Media.Animation;

namespace MemoMosaic
{
    public partial class NormalPage : PhoneApplicationPage
    {
        /// <summary>
        /// Indexed [row, column]; each Border shows a cell's colour and sits under the Button at
        /// the same index.
        /// </summary>
        Border[,] borders = new Border[4, 4];
        Button[,] buttons = new Button[4, 4];
        Border border = new Border();
        Image img_gray = new Image();
        /// <summary>
        /// Number of matching cells, rebuilt during each click and reset afterwards.
        /// </summary>
        int count = 0;
        Random random = new Random();
        public NormalPage()
        {
            InitializeComponent();

            for (int i = 0; i < 4; i++)
            {
                // A permutation of 1 to 4, where 4 becomes Red. Each row therefore starts with two
                // red cells, one orange and one green.
                int[] numbers = GetRandomArray(4, 1, 4);

                for (int j = 0; j < 4; j++)
                {
                    //setup buttons
                    buttons[i, j] = new Button();
                    buttons[i, j].Height = 100;
                    buttons[i, j].Width = 100;
                    // Position stored as "row&col", e.g. "3&1"; the digits are read back at index
                    // 0 and 2.
                    buttons[i, j].Name = i.ToString() + "&" + j.ToString();
                    buttons[i, j].Tag = 1;
                    buttons[i, j].BorderThickness = new Thickness(0);
                    // Each column steps 116 pixels right and each row 116 down, keeping left+right
                    // at 380 and top+bottom at 650. Cell (3,3): left 16+348=364, top 448, right
                    // 16, bottom 202.
                    buttons[i, j].Margin = new Thickness(16 + 116 * j, 100 + 116 * i, 364 - 116 * j, 550 - 116 * i);
                    buttons[i, j].Click += new RoutedEventHandler(MyButtons_Click);
                    //setup border
                    borders[i, j] = new Border();
                    borders[i, j].Height = 76;
                    borders[i, j].Width = 76;
                    // Case 4 gets button Tag 1 and red, the same as case 1, so ChangeColors only
                    // ever sees Tags 1 to 3.
                    switch (numbers[j])
                    {
                        case 1: buttons[i, j].Tag = 1;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                            borders[i, j].Tag = "Red";
                            break;
                        case 2: buttons[i, j].Tag = 2;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 239, 175, 62));
                            borders[i, j].Tag = "Orange";
                            break;
                        case 3: buttons[i, j].Tag = 3;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 109, 175, 76));
                            borders[i, j].Tag = "Green";
                            break;
                        case 4: buttons[i, j].Tag = 1;
                            borders[i, j].Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                            borders[i, j].Tag = "Red";
                            break;
                    }

                    borders[i, j].Margin = new Thickness(16 + 116 * j, 100 + 116 * i, 364 - 116 * j, 550 - 116 * i);
                    borders[i, j].Opacity = .8;

                    // The border is added before its button, so the button is drawn above it and
                    // takes the taps.
                    ContentPanel.Children.Add(borders[i, j]);
                    ContentPanel.Children.Add(buttons[i, j]);//add buttons to the ContentPanel
                }
            }

            // A value from 1 to 4, where 1 and 4 both give Red. The target is therefore red half
            // the time, and orange or green a quarter of the time each.
            int[] targetColor = GetRandomArray(1, 1, 4);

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
                case 4:
                        border.Background = new SolidColorBrush(Color.FromArgb(255, 214, 73, 50));
                        border.Tag = "Red";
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
        /// Draws Number distinct values from minNum to maxNum inclusive; a repeated draw is thrown
        /// away and its slot retried. Number must not exceed maxNum - minNum + 1, or the loop never
        /// ends. With (4,1,4) the result is a permutation such as {3,1,4,2}; with (1,1,4) it is one
        /// value.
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

        public void MyButtons_Click(Object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            // Name "2&3" gives row 2 from index 0 and column 3 from index 2.
            int button_i = int.Parse(button.Name.Substring(0, 1));
            int button_j = int.Parse(button.Name.Substring(2, 1));

            // The nested scan calls ChangeColors exactly once, with the clicked cell's indexes.
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    if (row == button_i && col == button_j)
                    {
                        ChangeColors(row, col);
                    }
                }
            }

            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    // Reference comparison of object Tags. It matches because every tag comes from
                    // identical string literals, which C# interns into one instance.
                    if (borders[row, col].Tag == border.Tag)
                    {
                        count++;
                    }
                }
            }

            // All sixteen cells share the target colour.
            if (count == 16)
            {
                // A one-button message box, so closing it with its button returns OK and reloads
                // the page with a new random board.
                MessageBoxResult result = MessageBox.Show("Congratulations!");

                if (result == MessageBoxResult.OK)
                {
                    NavigationService.Navigate(new Uri("/NormalPage.xaml", UriKind.Relative));
                }
            }
            // Reset so the next click counts from zero.
            count = 0;
        }

        /// <summary>
        /// Advances each cell in row or col one colour step, seven cells on a 4 by 4 grid, with the
        /// crossing cell changed once. Tags cycle 1→2→3→1, so the 4 used during setup never
        /// returns. Clicking (2,0) changes (2,0) to (2,3) plus (0,0), (1,0) and (3,0): Red becomes
        /// Orange, Orange becomes Green and Green becomes Red.
        /// </summary>
        private void ChangeColors(int row, int col)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (i == row || j == col)
                    {
                        // Tag holds a boxed int, so it is read back through ToString and
                        // int.Parse.
                        buttons[i, j].Tag = int.Parse(buttons[i, j].Tag.ToString()) + 1;
                        // Only the value 4 goes above 3 here, and it wraps to 1 (Red).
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
            if (NavigationService.BackStack.First().Source.OriginalString == "/NormalPage.xaml")
                NavigationService.RemoveBackEntry();
            base.OnNavigatedTo(e);
        }
        
    }
}
