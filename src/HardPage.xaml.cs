/*
 * Runs a 4x4 colour puzzle. The constructor builds sixteen tiles, each a coloured Border with a
 * zero-thickness Button laid over it. It fills every row with a random order of the four colours
 * and adds a target swatch with a pin image in one random colour. A tile click passes its row and
 * column to ChangeColors, which moves every tile in that row and column one step along red,
 * orange, green, purple, red. MyButtons_Click then counts the tiles that match the target, and at
 * sixteen it starts a new board.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.ComponentModel;

namespace MemoMosaic
{
    public partial class HardPage : PhoneApplicationPage
    {
        /// <summary>
        /// Tile state lives in two parallel grids indexed [row, column]. Each button's Tag holds
        /// the colour number 1 to 4, and each border's Tag holds the matching colour name, which
        /// the win check compares.
        /// </summary>
        Border[,] borders = new Border[4, 4];
        Button[,] buttons = new Button[4, 4];
        Border border = new Border();
        Image img_gray = new Image();
        /// <summary>
        /// Scratch counter for the win check; MyButtons_Click resets it to zero after every click.
        /// </summary>
        int count = 0;
        /// <summary>
        /// One shared generator, so successive GetRandomArray calls draw from one sequence instead
        /// of each call making its own.
        /// </summary>
        Random random = new Random();

        public HardPage()
        {
            InitializeComponent();

            for (int i = 0; i < 4; i++)
            {
                // A permutation of 1 to 4, so each row starts with every colour exactly once.
                int[] numbers = GetRandomArray(4, 1, 4);

                for (int j = 0; j < 4; j++)
                {
                    buttons[i, j] = new Button();
                    buttons[i, j].Height = 100;
                    buttons[i, j].Width = 100;
                    // The name encodes the position as row&column, e.g. "2&3". MyButtons_Click
                    // reads the digits back at indexes 0 and 2, which works only while both
                    // indexes are single digits.
                    buttons[i, j].Name = i + "&" + j;
                    buttons[i, j].Tag = 1;
                    buttons[i, j].BorderThickness = new System.Windows.Thickness(0);
                    // Cells sit on a 116-pixel pitch, 100 for the tile plus a 16-pixel gap. For
                    // column 2 the left margin is 16 + 232 = 248 and the right is 364 - 232 = 132.
                    // Left plus right is always 380 and top plus bottom is always 650, so every
                    // slot has the same size.
                    buttons[i, j].Margin = new Thickness(16 + 116 * j, 100 + 116 * i, 364 - 116 * j, 550 - 116 * i);
                    buttons[i, j].Click += new RoutedEventHandler(MyButtons_Click);

                    borders[i, j] = new Border();
                    borders[i, j].Height = 76;
                    borders[i, j].Width = 76;

                    // Sets both Tags and the brush together. ChangeColors uses the same four
                    // cases, so the colour number, name and brush stay in step.
                    switch (numbers[j])
                    {
                        case 1://red
                            {
                                buttons[i, j].Tag = 1;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xD6, 0x49, 0x32));
                                borders[i, j].Tag = "Red";
                            }
                            break;
                        case 2://orange
                            {
                                buttons[i, j].Tag = 2;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xEF, 0xAF, 0x3E));
                                borders[i, j].Tag = "Orange";
                            }
                            break;
                        case 3://green
                            {
                                buttons[i, j].Tag = 3;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x6D, 0xAF, 0x4c));
                                borders[i, j].Tag = "Green";
                            }
                            break;
                        case 4://purple
                            {
                                buttons[i, j].Tag = 4;
                                borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xA2, 0x54, 0x92));
                                borders[i, j].Tag = "Purple";
                            }
                            break;
                    }

                    // Uses the same margins as the button, so the smaller border shares its slot.
                    // The button is added after the border, so it sits on top and receives the
                    // taps.
                    borders[i, j].Margin = new Thickness(16 + 116 * j, 100 + 116 * i, 364 - 116 * j, 550 - 116 * i);
                    borders[i, j].Opacity = 0.8;
                    ContentPanel.Children.Add(borders[i, j]);
                    ContentPanel.Children.Add(buttons[i, j]);
                }
            }

            int[] targetColor = GetRandomArray(1, 1, 4);

            border = new Border();
            border.Height = 76;
            border.Width = 76;

            switch (targetColor[0])
            {
                case 1:
                    {
                        border.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xD6, 0x49, 0x32));
                        border.Tag = "Red";
                    }
                    break;
                case 2:
                    {
                        border.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xEF, 0xAF, 0x3E));
                        border.Tag = "Orange";
                    }
                    break;
                case 3:
                    {
                        border.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x6D, 0xAF, 0x4c));
                        border.Tag = "Green";
                    }
                    break;
                case 4:
                    {
                        border.Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xA2, 0x54, 0x92));
                        border.Tag = "Purple";
                    }
                    break;
            }
            border.Margin = new Thickness(306, 600, 74, 28);
            border.Opacity = 0.8;

            img_gray.Height = 31;
            img_gray.Width = 20;
            img_gray.Source = new BitmapImage(new Uri("pin_gray.png", UriKind.Relative));
            img_gray.Margin = new Thickness(320, 615, 116, 77);

            ContentPanel.Children.Add(border);
            ContentPanel.Children.Add(img_gray);
        }

        //获取 1 与 4之间的随机数
        public int[] GetRandomArray(int Number, int minNum, int maxNum)
        {
            // Picks Number distinct integers from minNum to maxNum inclusive by rejection. Each
            // draw is checked against the values already kept, and a repeat decrements j so the
            // same slot is drawn again. For example, with Number 4 and range 1 to 4, the draws 3,
            // 3, 1, 4, 4, 2 give [3, 1, 4, 2]. Number must not exceed maxNum - minNum + 1, or no
            // new value can be found and the loop never ends.
            int j;
            int[] values = new int[Number];
            Random r = random;
            for (j = 0; j < Number; j++)
            {
                // Random.Next excludes its upper bound, hence maxNum + 1.
                int iResult = r.Next(minNum, maxNum + 1);
                int repeats = 0;
                for (int k = 0; k < j; k++)
                {
                    if (values[k] == iResult)
                    {
                        repeats++;
                    }
                }
                if (repeats == 0)
                {
                    values[j] = iResult;
                }
                else
                {
                    j--;
                }
            }
            return values;
        }

        //每颗随机方块的按钮
        public void MyButtons_Click(object sender, RoutedEventArgs e)
        {
            // Recovers the tile's position from the button's Name instead of searching the grid.
            Button button = (Button)sender;
            string name = button.Name;
            int row = int.Parse(name.Substring(0, 1));
            int col = int.Parse(name.Substring(2, 1));

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (i == row && j == col)
                    {
                        /*change color*/
                        ChangeColors(i, j);
                    }
                }
            }

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // Compares the two Tag objects by reference. This matches because every colour
                    // Tag is assigned from a string literal, and equal literals are one interned
                    // instance.
                    if (borders[i, j].Tag == border.Tag)
                    {
                        count++;  //counting
                    }                       
                }
            }
            //judge
            if (count == 16)
            {
                //the next level 
                MessageBoxResult mbr = MessageBox.Show("Congratulations!");
                if (mbr == MessageBoxResult.OK)
                {
                    // Navigating to this page again builds a new instance with a fresh random
                    // board, which takes this won one's place on the back stack.
                    NavigationService.Navigate(new Uri("/HardPage.xaml", UriKind.Relative));
                }
            }
            // Reset so the next click counts from zero; without it, matches from earlier clicks
            // would add up and reach 16 early.
            count = 0;
        }

        /// <summary>
        /// Advances by one colour every tile whose row or column matches. Because the test uses ||,
        /// the clicked tile is visited only once, so 4 + 4 - 1 = 7 tiles change. The number wraps
        /// after 4: a purple tile goes 4 to 5 to 1 and turns red.
        /// </summary>
        private void ChangeColors(int row, int col)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (i == row || j == col)
                    {
                        // Tag holds a boxed int, so it is read through ToString and int.Parse
                        // before one is added.
                        buttons[i, j].Tag = int.Parse(buttons[i, j].Tag.ToString()) + 1;

                        if (int.Parse(buttons[i, j].Tag.ToString()) > 4)
                            buttons[i, j].Tag = 1;

                        // The switch rewrites the button Tag, the border brush and the border name
                        // together. After the wrap the Tag is always "1" to "4", so the default
                        // case is not reached.
                        switch (buttons[i, j].Tag.ToString())
                        {
                            case "1":
                                {
                                    buttons[i, j].Tag = 1;
                                    borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xD6, 0x49, 0x32));
                                    borders[i, j].Tag = "Red";
                                }
                                break;

                            case "2":
                                {
                                    buttons[i, j].Tag = 2;
                                    borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xEF, 0xAF, 0x3E));
                                    borders[i, j].Tag = "Orange";
                                }
                                break;

                            case "3":
                                {
                                    buttons[i, j].Tag = 3;
                                    borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0x6D, 0xAF, 0x4c));
                                    borders[i, j].Tag = "Green";
                                }
                                break;

                            case "4":
                                {
                                    buttons[i, j].Tag = 4;
                                    borders[i, j].Background = new SolidColorBrush(Color.FromArgb(0xFF, 0xA2, 0x54, 0x92));
                                    borders[i, j].Tag = "Purple";
                                }
                                break;

                            default: break;
                        }
                    }
                }
            }

        }

        private void btn_Return_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult mbr = MessageBox.Show("Are you sure to return the main menu?", "Oops!", MessageBoxButton.OKCancel);
            if (mbr == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            MessageBoxResult mbr = MessageBox.Show("Are you sure to return the main menu?", "Oops", MessageBoxButton.OKCancel);
            if (mbr == MessageBoxResult.OK)
            {
                NavigationService.GoBack();
            }
            // Cancelled in both branches: on Cancel the key must not leave the page, and on OK
            // GoBack has already been called.
            e.Cancel = true;
            base.OnBackKeyPress(e);
        }

        /// <summary>
        /// BackStack.First() is the most recent entry. When the page is opened from the menu that
        /// entry is the menu page, so nothing is removed.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // A fresh board after a win takes the won board's place, so GoBack still reaches the
            // menu.
            if (NavigationService.BackStack.First().Source.OriginalString == "/HardPage.xaml")
                NavigationService.RemoveBackEntry();
            base.OnNavigatedTo(e);
        }

   
 
    }
}
