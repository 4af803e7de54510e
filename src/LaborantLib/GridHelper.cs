/*
 * Builds small WPF grids that act as table columns: one 70-pixel-wide column with one row per
 * entry, holding editable text boxes, fixed text or images. The Add methods create such a grid and
 * place it in cell (row n, column m) of a parent grid, while the Create methods only build and
 * return it. CreateColTxt sizes its rows from the parent's row n, and the label and image variants
 * use a fixed 20-pixel row height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LaborantLib.Settings;

namespace LaborantLib
{
    public static class GridHelper
    {
        public static void AddColTxt(Grid grid, int n, int m, int N)
        {
            // The parent's row n is read for its height, so the parent must already define at
            // least n + 1 rows.
            Grid childGrid = CreateColTxt(grid, n, N);
            Grid.SetRow(childGrid, n);
            Grid.SetColumn(childGrid, m);
            grid.Children.Add(childGrid);
        }

        public static Grid CreateColTxt(Grid grid, int n, int N)
        {
            // The row height is read as a pixel count and divided with integer arithmetic. For
            // example, a 100-pixel row with N = 3 gives rows of 33 pixels and leaves 1 pixel
            // unused. N = 0 throws DivideByZeroException.
            int height = (int)grid.RowDefinitions[n].Height.Value;
            int rowHeight = height / N;

            var gridTex = new Grid();
            gridTex.ShowGridLines = true;
            gridTex.HorizontalAlignment = HorizontalAlignment.Left;
            gridTex.VerticalAlignment = VerticalAlignment.Top;
            var colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70);
            gridTex.ColumnDefinitions.Add(colDef);

            for (int i = 0; i < N; ++i)
            {
                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(rowHeight);
                gridTex.RowDefinitions.Add(rowDef);
                // Each new row gets an empty TextBox in column 0, so the result has N text boxes.
                AddTB(gridTex, i, 0);
            }

            return gridTex;
        }

        public static void AddColDefGrid(Grid grid, int n, int m, params string[] names)
        {
            Grid childGrid = CreateColDefGrid(names);
            Grid.SetRow(childGrid, n);
            Grid.SetColumn(childGrid, m);
            grid.Children.Add(childGrid);
        }
        /// <summary>
        /// Creates one 20-pixel row per name, each holding a read-only TextBlock; an empty list
        /// yields a grid with a column and no rows.
        /// </summary>
        public static Grid CreateColDefGrid(params string[] names)
        {
            var gridTex = new Grid();
            gridTex.ShowGridLines = true;
            gridTex.HorizontalAlignment = HorizontalAlignment.Left;
            gridTex.VerticalAlignment = VerticalAlignment.Top;
            var colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70);
            gridTex.ColumnDefinitions.Add(colDef);

            // The row counter is kept apart from the foreach so that each TextBlock lands in the
            // row just added.
            int i = 0;
            foreach (string name in names)
            {
                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(20);
                gridTex.RowDefinitions.Add(rowDef);

                var tb = new TextBlock();
                tb.Text = name;
                Grid.SetColumn(tb, 0);
                Grid.SetRow(tb, i++);
                gridTex.Children.Add(tb);
            }

            return gridTex;
        }

        /// <summary>
        /// Same layout as CreateColDefGrid, but each row shows an image loaded from the given file
        /// name.
        /// </summary>
        public static Grid CreateColDefGridImg(params string[] filenames)
        {
            var gridTex = new Grid();
            gridTex.ShowGridLines = true;
            gridTex.HorizontalAlignment = HorizontalAlignment.Left;
            gridTex.VerticalAlignment = VerticalAlignment.Top;
            var colDef = new ColumnDefinition();
            colDef.Width = new GridLength(70);
            gridTex.ColumnDefinitions.Add(colDef);

            int i = 0;
            foreach (string filename in filenames)
            {
                var rowDef = new RowDefinition();
                rowDef.Height = new GridLength(20);
                gridTex.RowDefinitions.Add(rowDef);

                var image = new Image();
                // The single-argument Uri constructor accepts only absolute URIs, so a relative
                // file name throws UriFormatException here.
                image.Source = new BitmapImage(new Uri(filename));

                Grid.SetColumn(image, 0);
                Grid.SetRow(image, i++);
                gridTex.Children.Add(image);
            }

            return gridTex;
        }

        public static void AddTB(Grid grid, int n, int m)
        {
            var tb = new TextBox();
            tb.VerticalAlignment = VerticalAlignment.Center;
            tb.BorderBrush = Brushes.White;
            Grid.SetRow(tb, n);
            Grid.SetColumn(tb, m);
            grid.Children.Add(tb);
        }

        /// <summary>
        /// Returns the bold 12-point TextBlock with its row and column already set; the caller
        /// still has to add it to a grid's Children for it to appear.
        /// </summary>
        public static TextBlock GreateTextBlock(string name, int n, int m)
        {
            var textBlock = new TextBlock();
            textBlock.Text = name;
            textBlock.FontSize = 12;
            textBlock.FontWeight = FontWeights.Bold;
            Grid.SetRow(textBlock, n);
            Grid.SetColumn(textBlock, m);

            return textBlock;
        }
    }
}
