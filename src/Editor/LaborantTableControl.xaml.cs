/*
 * Shows a text cell that, in the editor, can be split into a nested grid of further cells of the
 * same control type, so tables can be built inside tables. Init binds the fields to the elements
 * of the XAML tree and, in the editor, wires the corner menu. The menu handlers open dialogs, then
 * call SetGridColsRows and FillGrid, AddRows/AddColumns or DeleteRows/DeleteColumns. These edit
 * m_Grid's row and column definitions, create or remove nested cells, rebuild splitters through
 * ResetSplitters and put the menu back into its corner cell. Recursive methods walk the nested
 * cells in m_Grid's children to switch work/edit mode, re-run Init, recolor cells or collect named
 * text boxes. Init has to run before any other member, because every method uses the fields it
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LaborantLib.TableControl;

namespace Editor
{
    /// <summary>
    /// Логика взаимодействия для LaborantTableControl.xaml
    /// </summary>
    public partial class LaborantTableControl : UserControl
    {
        /// <summary>
        /// Number of nested cells that Image_MouseDown relies on to enable the table-editing items.
        /// Only Init, FillGrid and MenuItem_Click_DeleteTable change it; AddRows, AddColumns and
        /// the Delete methods leave it as it is.
        /// </summary>
        int m_ChildControlsCount = 0;
        
        /// <summary>
        /// Root grid (the control's Content). Its children are the Border holding the text, the
        /// Menu, and, once a table is built, the nested cells and GridSplitters, each placed with
        /// Grid.Row/Grid.Column.
        /// </summary>
        Grid m_Grid;
        /// <summary>
        /// Grid inside m_Border that holds this cell's own TextBox.
        /// </summary>
        Grid m_InnerGrid;
        Menu m_Menu;
        TextBox m_Text;
        Border m_Border;
        MenuItem m_MainMenuItem;

        MenuItem m_AddTableItem;
        MenuItem m_DeleteTableItem;
        MenuItem m_AddCellsItem;
        MenuItem m_DeleteCellsItem;
        MenuItem m_SetFieldNameItem;
        Image m_Image;
        
        /// <summary>
        /// Backing field of MenuCorner; read by FillGrid, the Add and Delete methods, and the
        /// corner rotation for nested cells.
        /// </summary>
        Corner m_MenuCorner;
        /// <summary>
        /// The order of members matters: FillGrid, AddRows and AddColumns rotate a corner with
        /// (value + 1) % 4, so LeftTop=0 goes to RightTop=1, then LeftBottom=2, then RightBottom=3,
        /// then back to LeftTop.
        /// </summary>
        public enum Corner
        {
            LeftTop, RightTop, LeftBottom, RightBottom
        }

        /// <summary>
        /// Init in editor, отличие -- меню для ячейки
        /// </summary>
        public LaborantTableControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since Init reads this.Content and the menu items
            // created by the XAML.
            this.Init(true /*inEditor*/);
            // FillGrid, AddRows and AddColumns overwrite this default on nested cells with the
            // rotated corner of their parent.
            this.MenuCorner = Corner.RightBottom; //в браузере для того, чтобы при навигации перед таблицей не появилось меню
            
        
        }
        /// <summary>
        /// Определяет элементы интерфейса, можно вызывать многократно!
        /// </summary>
        /// <param name="inEditor">если true, то инициализация и для редактора</param>
        public void Init(bool inEditor)
        {
            
            // Content has to be a Grid containing a Border whose Child is a Grid, plus a Menu. A
            // wrong type makes the casts throw, and a missing element makes GetElement throw.
            this.m_Grid = (Grid)this.Content;
            this.m_Border = GetElement<Border>(m_Grid);
            this.m_InnerGrid = (Grid)m_Border.Child;
            this.m_Menu = GetElement<Menu>(m_Grid);//находим меню
            this.m_Text = GetElement<TextBox>(m_InnerGrid);

            // The first menu item is the one that opens the dropdown, and its Icon must be an
            // Image, which gets the mouse-down handler.
            this.m_MainMenuItem = (MenuItem)this.m_Menu.Items[0];
            this.m_Image = (Image)m_MainMenuItem.Icon;
            // Counts the nested cells already in the grid. Init adds to the counter here without
            // setting it to zero first.
            foreach (var item in m_Grid.Children)
            {
                if (item is LaborantTableControl)
                {
                    m_ChildControlsCount++;
                }
            }
            if (inEditor)
            {
                
                this.m_AddTableItem = (MenuItem)this.m_MainMenuItem.Items[0];
                this.m_DeleteTableItem = (MenuItem)this.m_MainMenuItem.Items[1];
                this.m_AddCellsItem = (MenuItem)this.m_MainMenuItem.Items[2];
                // The XAML supplies three items. Two empty ones are appended so that indexes 3 and
                // 4 exist. On a repeated Init the count is already five, so nothing more is added.
                if (m_MainMenuItem.Items.Count == 3)
                {
                    m_MainMenuItem.Items.Add(new MenuItem());
                    m_MainMenuItem.Items.Add(new MenuItem()); 
                }

                this.m_DeleteCellsItem = (MenuItem)this.m_MainMenuItem.Items[3];
                this.m_SetFieldNameItem = (MenuItem)this.m_MainMenuItem.Items[4];

                //Подписываем обработчики событий
                this.m_Menu.MouseEnter -= Menu_MouseEnter;
                this.m_Menu.MouseLeave -= Menu_MouseLeave;
                this.m_Image.MouseDown -= Image_MouseDown;
                // Each handler is removed just before it is added, so a cell keeps a single
                // subscription even when Init runs again, for example through InitRecurs.
                this.m_Menu.MouseEnter += new MouseEventHandler(Menu_MouseEnter);
                this.m_Menu.MouseLeave += new MouseEventHandler(Menu_MouseLeave);
                this.m_Image.MouseDown +=new MouseButtonEventHandler(Image_MouseDown);

                //это только для регионов!
                this.m_AddTableItem.Header = "Создать таблицу";
                this.m_DeleteTableItem.Header = "Удалить таблицу";
                this.m_AddCellsItem.Header = "Добавить строки или столбцы в таблицу";
                this.m_DeleteCellsItem.Header = "Удалить строки или столбцы из таблицы";
                this.m_SetFieldNameItem.Header = "Сделать поле доступным для проверки";

                // Same remove-then-add pattern as above, so that repeated Init calls never make
                // one click run a handler twice.
                this.m_AddTableItem.Click -= MenuItem_Click_AddTable;
                this.m_DeleteTableItem.Click -= MenuItem_Click_DeleteTable;
                this.m_AddCellsItem.Click -= MenuItem_Click_AddCells;
                this.m_DeleteCellsItem.Click -= MenuItem_Click_DelCells;
                this.m_SetFieldNameItem.Click -= MenuItem_Click_SetFieldName;
                this.m_AddTableItem.Click += new RoutedEventHandler(MenuItem_Click_AddTable);
                this.m_DeleteTableItem.Click += new RoutedEventHandler(MenuItem_Click_DeleteTable);
                this.m_AddCellsItem.Click += new RoutedEventHandler(MenuItem_Click_AddCells);
                this.m_DeleteCellsItem.Click += new RoutedEventHandler(MenuItem_Click_DelCells);
                this.m_SetFieldNameItem.Click += new RoutedEventHandler(MenuItem_Click_SetFieldName);
            }
        }

        /// <summary>
        /// Opens the add dialog in AddCells mode and, on OK, inserts f.Count rows or columns at
        /// f.Position, which is a zero-based index.
        /// </summary>
        private void MenuItem_Click_AddCells(object sender, RoutedEventArgs e)
        {
            FAddDelCells f = new FAddDelCells(this);
            f.Mode = FAddDelCells.ModeEnum.AddCells;
            // FAddDelCells is shown as a Windows Forms dialog, so its result is compared with
            // System.Windows.Forms.DialogResult.OK. Any other result changes nothing.
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (f.Cells == FAddDelCells.CellsEnum.Rows)
                {
                    AddRows(f.Position, f.Count);
                }
                if (f.Cells == FAddDelCells.CellsEnum.Columns)
                {
                    AddColumns(f.Position, f.Count);
                }
            }
        }
        /// <summary>
        /// Mirror of the add handler. Deleting goes through DeleteRows/DeleteColumns, which throw
        /// when the range goes too far past the current number of rows or columns.
        /// </summary>
        private void MenuItem_Click_DelCells(object sender, RoutedEventArgs e)
        {
            FAddDelCells f = new FAddDelCells(this);
            f.Mode = FAddDelCells.ModeEnum.DeleteCells;
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (f.Cells == FAddDelCells.CellsEnum.Rows)
                {
                    DeleteRows(f.Position, f.Count);
                }
                if (f.Cells == FAddDelCells.CellsEnum.Columns)
                {
                    DeleteColumns(f.Position, f.Count);
                }
            }
        }

        /// <summary>
        /// Switches this cell and all nested cells to filling mode: the menu is hidden and
        /// splitters stop resizing.
        /// </summary>
        public void ToWorkMode()
        {
            // Only a cell that already has text is locked, so empty cells stay editable for the
            // person filling in the table.
            if (!String.IsNullOrEmpty(m_Text.Text))
            {
                m_Text.IsReadOnly = true;
            }
            m_Menu.Visibility = System.Windows.Visibility.Hidden;
            // Recursion reaches every level of nested tables. Disabling the splitters fixes the
            // row and column sizes.
            foreach (var element in m_Grid.Children)
            {
                LaborantTableControl l = element as LaborantTableControl;
                if (l != null)
                {
                    l.ToWorkMode();
                }
                GridSplitter gs = element as GridSplitter;
                if (gs != null)
                {
                    gs.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Reverse of ToWorkMode, except that every TextBox becomes editable whatever its content.
        /// </summary>
        public void ToEditMode()
        {
            m_Text.IsReadOnly = false;
            m_Menu.Visibility = System.Windows.Visibility.Visible;
            foreach (var element in m_Grid.Children)
            {
                LaborantTableControl l = element as LaborantTableControl;
                if (l != null)
                {
                    l.ToEditMode();
                }
                GridSplitter gs = element as GridSplitter;
                if (gs != null)
                {
                    gs.IsEnabled = true;
                }
            }
        }
        /// <summary>
        /// Runs Init on this cell and then, depth-first, on every nested cell found in m_Grid.
        /// </summary>
        public void InitRecurs(bool inEditor)
        {
            Init(inEditor);
            foreach (var element in m_Grid.Children)
            {
                LaborantTableControl l = element as LaborantTableControl;
                if (l != null)
                {
                    l.InitRecurs(inEditor);
                }
            }
        }
        
        /// <summary>
        /// получить элемент указанного типа. GetElement<T>(panel);
        /// </summary>
        /// <typeparam name="T">Тип</typeparam>
        /// <param name="panel">Контейнер, в котором следует искать</param>
        /// <returns></returns>
        private T GetElement<T>(Panel panel) where T: UIElement
        {
            
            // Looks only at the panel's direct children and returns the first one of type T;
            // deeper descendants are never searched.
            foreach (var ip in panel.Children)
            {
                if (ip is T)
                { 
                    return (T)ip; 
                }
            }
            // Thrown when there is no direct child of type T, which makes Init fail for a XAML
            // tree of the wrong shape.
            throw new Exception("Элемент не найден");
        }


        /// <summary>
        /// Removes the nested table but keeps the Border and the Menu. Row and column definitions
        /// and m_ChildControlsCount are left as they are.
        /// </summary>
        public void ResetControl()
        {
            // Walks backwards so that RemoveAt does not shift indexes still to be visited. The
            // condition i > 0 means the child at index 0 is never looked at.
            for (int i = m_Grid.Children.Count - 1; i > 0; i--)
            {
                if (m_Grid.Children[i] is Border)
                    continue;
                else if (m_Grid.Children[i] is Menu)
                    continue;
                else m_Grid.Children.RemoveAt(i);
            }
            // Shows this cell's own text again, which MenuItem_Click_AddTable hides while a table
            // covers it.
            m_Text.Visibility = Visibility.Visible;
        }


        //метод, используемый для редактора
        public Dictionary<string, TextBox> GetTableDict()
        {
            // Maps each non-empty KeyName in this cell and its nested cells to that cell's
            // TextBox.
            var dict = new Dictionary<string, TextBox>();

            // A cell without a name (null or empty KeyName) adds no entry.
            if (!String.IsNullOrEmpty(KeyName))
            {
                dict.Add(KeyName, this.m_Text);
                
            }
            foreach (var c in m_Grid.Children)
            {
                LaborantTableControl ltc = c as LaborantTableControl;
                if (ltc != null)
                {
                    // Builds the nested dictionaries recursively and merges them into this one.
                    foreach (KeyValuePair<string, TextBox> kv in ltc.GetTableDict())
                    {
                        
                        // Uses the indexer rather than Add, so a repeated name does not throw. The
                        // entry found later wins: if this cell and a nested cell are both named
                        // "a", the nested cell's TextBox is kept.
                        dict[kv.Key] = kv.Value;
                    }
                }
            }
            return dict;
        }


        /// <summary>
        /// Clears the highlight from the whole subtree and dims the menu to 30% opacity.
        /// </summary>
        private void Menu_MouseLeave(object sender, MouseEventArgs e)
        {
            
            SetBackgroundRecurs(new SolidColorBrush(Colors.White));
            m_Menu.Opacity = 0.3;
        }
        
        /// <summary>
        /// Highlights the cell and all its nested cells while the pointer is over the menu, showing
        /// which table the menu acts on.
        /// </summary>
        private void Menu_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBackgroundRecurs(new SolidColorBrush(Colors.LightSkyBlue));
            m_Menu.Opacity = 1;
        }
        /// <summary>
        /// One brush instance is passed to, and shared by, every TextBox in the subtree.
        /// </summary>
        public void SetBackgroundRecurs(SolidColorBrush brush)
        {
            m_Text.Background = brush;
            foreach (var child in m_Grid.Children)
            {
                if (child is LaborantTableControl)
                {
                    ((LaborantTableControl)child).SetBackgroundRecurs(brush);
                }
            }
        }
        /// <summary>
        /// Overwrites the red or black border that MenuItem_Click_SetFieldName uses to mark named
        /// cells.
        /// </summary>
        public void SetBorderRecurs(SolidColorBrush brush)
        {
            m_Text.BorderBrush = brush;
            foreach (var child in m_Grid.Children)
            {
                if (child is LaborantTableControl)
                {
                    ((LaborantTableControl)child).SetBorderRecurs(brush);
                }
            }
        }

        public TextBox TextBox
        {
            get { return m_Text; }
        }
        public Grid Grid
        {
            get { return m_Grid; }
        }

        /// <summary>
        /// The setter only aligns the menu inside whatever grid cell it sits in. Which cell that is
        /// gets chosen in FillGrid and the Add and Delete methods.
        /// </summary>
        public Corner MenuCorner
        {
            get
            {
                return m_MenuCorner;
            }
            set
            {
                m_MenuCorner = value;
                // Uses m_Menu, so it may only be set after Init.
                switch (value)
                {
                    case Corner.LeftBottom:
                        m_Menu.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        m_Menu.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case Corner.LeftTop:
                        m_Menu.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        m_Menu.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case Corner.RightBottom:
                        m_Menu.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        m_Menu.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case Corner.RightTop:
                        m_Menu.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        m_Menu.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                }
            }
        }

        
        

        

        /// <summary>
        /// Asks for a size, then rebuilds the cell as a fresh table of that many columns and rows.
        /// </summary>
        private void MenuItem_Click_AddTable(object sender, RoutedEventArgs e)
        {
            
            FTableDialog form = new FTableDialog();
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // ResetControl first removes any previous nested cells and splitters, so FillGrid
                // does not add a second set on top of them.
                ResetControl();
                this.m_Text.Visibility = System.Windows.Visibility.Hidden;
                int cols = form.ColCount;
                int rows = form.RowCount;
                // The definitions have to be set before FillGrid, which creates one cell for each
                // column/row pair it finds.
                SetGridColsRows(cols, rows);
                FillGrid();
            }
        }
        /// <summary>
        /// заполняет пустоты в гриде. При этом, вызывая рекурсивно Init
        /// </summary>
        private void FillGrid()
        {
            // Restarts the counter, because every cell counted here is new.
            m_ChildControlsCount = 0;
            // Despite the name, this is the corner given to the children: the parent's corner plus
            // one, mod 4. With the default RightBottom (3) the children get LeftTop (0), so their
            // menus do not sit on top of the parent's.
            Corner parentCorner = (Corner)(((int)(this.MenuCorner + 1)) % 4);
            
            // Fills column by column. Each new control runs its own constructor, and with it
            // Init(true), so it gets a working menu.
            for (int i = 0; i < this.m_Grid.ColumnDefinitions.Count; i++)
            {
                for (int j = 0; j < this.m_Grid.RowDefinitions.Count; j++)
                {

                    LaborantTableControl ltc = new LaborantTableControl();
                    
                    ltc.Margin = new Thickness(1);
                    ltc.MenuCorner = parentCorner;
                    ltc.InitializeComponent();
                    ltc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    ltc.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    
                    Grid.SetRow(ltc, j);
                    Grid.SetColumn(ltc, i);
                    this.m_Grid.Children.Add(ltc);
                    this.m_ChildControlsCount++;
                }
            }
            
            //инициализируем сплиттеры
            
            int columns = m_Grid.ColumnDefinitions.Count;
            int rows = m_Grid.RowDefinitions.Count;
            // One horizontal splitter per row, on the row's bottom edge and spanning all columns.
            // ZIndex 1 keeps it above the cells.
            for (int r = 0; r < rows; r++)
            {
                GridSplitter gs = new GridSplitter();
                gs.ResizeDirection = GridResizeDirection.Rows;
                gs.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
                gs.Height = 2;
                gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                gs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Panel.SetZIndex(gs, 1);
                Grid.SetRow(gs, r);
                Grid.SetColumnSpan(gs, columns);
                m_Grid.Children.Add(gs);
            }

            // One vertical splitter per column, on its right edge and spanning all rows.
            for (int c = 0; c < columns; c++)
            {
                GridSplitter gs = new GridSplitter();
                gs.ResizeDirection = GridResizeDirection.Columns;
                gs.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
                gs.Width = 2;
                gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Panel.SetZIndex(gs, 1);
                Grid.SetColumn(gs, c);
                Grid.SetRowSpan(gs, rows);
                m_Grid.Children.Add(gs);
            }



            //Выставить корректно меню
            this.m_Grid.Children.Remove(this.m_Menu);
            // Removing and re-adding the menu makes it the last child, so it is drawn above the
            // nested cells. It is then placed in the cell matching this control's own corner, e.g.
            // RightBottom gives row rows-1 and column columns-1.
            switch (this.MenuCorner)
            {
                case Corner.RightTop:
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, columns - 1);
                    break;
                case Corner.LeftTop:
                    
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.LeftBottom:
                    Grid.SetRow(this.m_Menu, rows - 1);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.RightBottom:
                    Grid.SetRow(this.m_Menu, rows - 1);
                    Grid.SetColumn(this.m_Menu, columns - 1);
                    break;
            }
            this.m_Grid.Children.Add(this.m_Menu);
        }
       
        /// <summary>
        /// устанавливает параметры грида, создавая или удаляя лишние строки и столбцы.
        /// В этом методе ничего(вроде) не инициализируется, поэтому здесь очищенные строки и столбцы будут совпадением.
        /// </summary>
        /// <param name="c">Желаемое количество столбцов</param>
        /// <param name="r">Желаемое количество строк</param>
        private void SetGridColsRows(int c, int r)
        {
            
            
            
            // Adds or removes definitions only at the end. For example, 5 rows with r = 2 gives
            // rowsDiff 3 and RemoveRange(2, 3), while 2 rows with r = 5 appends 3.
            int cols = m_Grid.ColumnDefinitions.Count;
            int rows = m_Grid.RowDefinitions.Count;
            int colsDiff = Math.Abs(c - cols);
            int rowsDiff = Math.Abs(r - rows);
            
            if (rows > r)//удаляем ненужные строки
            {
                this.m_Grid.RowDefinitions.RemoveRange(rows - rowsDiff, rowsDiff);
            }
            if (rows < r)//добавляем недостающие строки
            {
                for (int i = 0; i < rowsDiff; i++)
                {
                    RowDefinition newrd = new RowDefinition();
                    this.m_Grid.RowDefinitions.Add(newrd);
                }
            }
            if (cols > c)
            {
                this.m_Grid.ColumnDefinitions.RemoveRange(cols - colsDiff, colsDiff);
            }
            if (cols < c)
            {
                for (int i = 0; i < colsDiff; i++)
                {
                    ColumnDefinition newcd = new ColumnDefinition();
                    this.m_Grid.ColumnDefinitions.Add(newcd);
                }
            }
            // The Border stretches over the whole new grid, so this cell's own frame and text area
            // cover all of the table.
            Grid.SetRowSpan(m_Border, r);
            Grid.SetColumnSpan(m_Border, c);
        }

        
        
        /// <summary>
        /// Shows the cell's own text again and removes the nested cells and splitters, but keeps
        /// the row and column definitions.
        /// </summary>
        private void MenuItem_Click_DeleteTable(object sender, RoutedEventArgs e)
        {
            
            this.m_Text.Visibility = System.Windows.Visibility.Visible;
            // Backwards loop like the one in ResetControl; index 0 is not examined.
            for (int i = this.m_Grid.Children.Count - 1; i > 0; i--)
            {
                if (this.m_Grid.Children[i] is LaborantTableControl)
                {
                    this.m_Grid.Children.RemoveAt(i);
                }
                if (this.m_Grid.Children[i] is GridSplitter)
                {
                    this.m_Grid.Children.RemoveAt(i);
                }
            }
            // With the counter at zero, the next click on the icon disables the delete and resize
            // items.
            this.m_ChildControlsCount = 0;
        }
        /// <summary>
        /// Lets the editor give this cell a name under which GetTableDict exposes its TextBox for
        /// checking.
        /// </summary>
        private void MenuItem_Click_SetFieldName(object sender, RoutedEventArgs e)
        {
            var f = new WLabelDialog();
            f.Text = this.KeyName;
            // WLabelDialog is a WPF window, so ShowDialog returns bool?. Only true applies the
            // change.
            if (f.ShowDialog() == true)
            {
                // An empty name unmarks the cell, and GetTableDict then skips it.
                this.KeyName = f.Text;
                if (!String.IsNullOrEmpty(this.KeyName))
                {
                    this.m_Text.BorderBrush = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    this.m_Text.BorderBrush = new SolidColorBrush(Colors.Black);
                }
            }
        }

        public string KeyName { get; set; }

        /// <summary>
        /// Runs when the menu icon is pressed and sets the items before the dropdown is used.
        /// "Create table" (index 0) always stays enabled.
        /// </summary>
        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Depends on the item order set up by Init: 1 delete table, 2 add cells, 3 delete
            // cells.
            MenuItem delTable = (MenuItem)m_MainMenuItem.Items[1];
            MenuItem addCells = (MenuItem)m_MainMenuItem.Items[2];
            MenuItem delCells = (MenuItem)m_MainMenuItem.Items[3];
            if (m_ChildControlsCount == 0)
            {
                delTable.IsEnabled = false;
                addCells.IsEnabled = false;
                delCells.IsEnabled = false;
            }
            else
            {
                delTable.IsEnabled = true;
                addCells.IsEnabled = true;
                delCells.IsEnabled = true;
            }
        }

        /// <summary>
        /// позиция начинается с 0
        /// </summary>
        /// <param name="position"></param>
        /// <param name="count"></param>
        public void DeleteRows(int position, int count)
        {
            // Guard on the zero-based range. For example, with 5 rows, position 4 and count 2 the
            // guard passes (5 > 5 is false), so RemoveRange below is what rejects the range.
            if (position + count - 1 > m_Grid.RowDefinitions.Count)
            {
                throw new Exception("Выход за границы массива");
            }
            // The definitions are removed first, and cells and splitters whose Grid.Row lies in
            // the removed range are removed next.
            m_Grid.RowDefinitions.RemoveRange(position, count);
            // Backwards, so a RemoveAt does not skip the next element. Menu and Border are not
            // removed even if they sit in a deleted row.
            for (int i = m_Grid.Children.Count - 1; i >= 0; i--)
            {
                if (m_Grid.Children[i] is LaborantTableControl || m_Grid.Children[i] is GridSplitter)
                {
                    int removedRow = Grid.GetRow(m_Grid.Children[i]);
                    if (removedRow >= position && removedRow < position + count)
                    {
                        m_Grid.Children.RemoveAt(i);
                    }
                }
            }
            // Moves the elements below the gap up by count. For example, 5 rows with position 1
            // and count 2 leaves 3 rows; i runs from 3 to 4, moving row 3 to 1 and row 4 to 2.
            // Nothing has to move when the deleted rows were the last ones.
            if (position != m_Grid.RowDefinitions.Count)
            {
                for (int i = position + count; i < m_Grid.RowDefinitions.Count + count; i++)
                {
                    foreach (UIElement element in m_Grid.Children)
                    {
                        if (element is LaborantTableControl || element is GridSplitter)
                        {
                            int row = Grid.GetRow(element);
                            if (row == i)
                            {
                                Grid.SetRow(element, i - count);
                            }
                        }
                    }
                }
            }

            // Splitters are always rebuilt from the new row and column counts rather than
            // adjusted.
            ResetSplitters();
            
            //Выставить корректно меню
            this.m_Grid.Children.Remove(this.m_Menu);
            
            // Math.Max keeps the menu at index 0 when every row or column has been deleted.
            switch (this.MenuCorner)
            {
                case Corner.RightTop:
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
                case Corner.LeftTop:

                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.LeftBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.RightBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
            }
            this.m_Grid.Children.Add(this.m_Menu);
            
        }

        /// <summary>
        /// Column version of DeleteRows: same guard, backwards removal by Grid.Column, then
        /// shifting left.
        /// </summary>
        public void DeleteColumns(int position, int count)
        {
            if (position + count - 1 > m_Grid.ColumnDefinitions.Count)
            {
                throw new Exception("Выход за границы массива");
            }
            m_Grid.ColumnDefinitions.RemoveRange(position, count);
            for (int i = m_Grid.Children.Count - 1; i >=0; i--)
            {
                if (m_Grid.Children[i] is LaborantTableControl || m_Grid.Children[i] is GridSplitter)
                {
                    int removedColumn = Grid.GetColumn(m_Grid.Children[i]);
                    if (removedColumn >= position && removedColumn < position + count)
                    {
                        m_Grid.Children.RemoveAt(i);
                    }
                }
            }
            // For example, 4 columns with position 0 and count 1 leaves 3; i runs from 1 to 3, and
            // each of those columns moves one to the left.
            if (position != m_Grid.ColumnDefinitions.Count)
            {
                for (int i = position + count; i < m_Grid.ColumnDefinitions.Count + count; i++)
                {
                    foreach (UIElement element in m_Grid.Children)
                    {
                        if (element is LaborantTableControl || element is GridSplitter)
                        {
                            int column = Grid.GetColumn(element);
                            if (column == i)
                            {
                                Grid.SetColumn(element, i - count);
                            }
                        }
                    }
                }
            }

            // Rebuilds the vertical and horizontal splitters for the new column count.
            ResetSplitters();

            //Выставить корректно меню
            this.m_Grid.Children.Remove(this.m_Menu);

            // Moves the menu back to its corner cell. An empty grid falls back to column 0.
            switch (this.MenuCorner)
            {
                case Corner.RightTop:
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
                case Corner.LeftTop:

                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.LeftBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.RightBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
            }
            this.m_Grid.Children.Add(this.m_Menu);
        }

        /// <summary>
        /// Inserts count empty columns at the zero-based position, shifts existing elements to the
        /// right, then fills the new columns with fresh cells.
        /// </summary>
        public void AddColumns(int position, int count)
        {
            //создаем нужное кол-во столбцов
            for (int i = 0; i < count; i++)
            {
                // Inserting each time at the same index puts all the new columns side by side from
                // position on.
                m_Grid.ColumnDefinitions.Insert(position, new ColumnDefinition());
            }
            //переносим все начиная с справа находящихся столбцов(кроме последнего-только что добавленного)
            if (position != m_Grid.ColumnDefinitions.Count)
            {
                // Goes from the old last column down to position, so no element is moved twice.
                // For example, 3 columns with AddColumns(1, 2) gives 5 definitions; i runs from 2
                // down to 1, moving column 2 to 4 and then column 1 to 3, which frees columns 1
                // and 2.
                for (int i = (m_Grid.ColumnDefinitions.Count - count) - 1; i >= position; i--)
                {
                    foreach (UIElement element in m_Grid.Children)
                    {
                        if (element is LaborantTableControl || element is GridSplitter)
                        {
                            int column = Grid.GetColumn(element);
                            if (column == i)
                            {
                                Grid.SetColumn(element, i + count);
                            }
                        }
                    }
                }
            }

            // One new cell for each new column and each existing row. m_ChildControlsCount is not
            // raised here.
            for (int j = 0; j < count; j++)
            {
                for (int i = 0; i < m_Grid.RowDefinitions.Count; i++)
                {
                    LaborantTableControl newLtc = new LaborantTableControl();
                    newLtc.Margin = new Thickness(1);
                    newLtc.InitializeComponent();
                    newLtc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    newLtc.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetColumn(newLtc, (position + j));
                    Grid.SetRow(newLtc, i); 
                    // Same corner rotation as FillGrid, so new cells match their siblings.
                    Corner parentCorner = (Corner)(((int)(this.MenuCorner + 1)) % 4);
                    newLtc.MenuCorner = parentCorner;
                    this.m_Grid.Children.Add(newLtc);
                    
                }
            }
            //Сбросить все сплиттеры и перерисовать их заново
            ResetSplitters();
            //Выставить корректно меню
            this.m_Grid.Children.Remove(this.m_Menu);

            // The column index is Count-1 without Math.Max, because after inserting count columns
            // at least one column exists when count > 0.
            switch (this.MenuCorner)
            {
                case Corner.RightTop:
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, m_Grid.ColumnDefinitions.Count - 1);
                    break;
                case Corner.LeftTop:

                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.LeftBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.RightBottom:
                    Grid.SetRow(this.m_Menu, Math.Max(m_Grid.RowDefinitions.Count - 1, 0));
                    Grid.SetColumn(this.m_Menu, m_Grid.ColumnDefinitions.Count - 1);
                    break;
            }
            this.m_Grid.Children.Add(this.m_Menu);
        }

        /// <summary>
        /// Row version of AddColumns: insert count rows at the zero-based position, shift lower
        /// rows down, and fill the new rows.
        /// </summary>
        public void AddRows(int position, int count)
        {
            //создаем нужное кол-во строк
            for (int i = 0; i < count; i++)
            {
                m_Grid.RowDefinitions.Insert(position, new RowDefinition());
            }
            //переносим все начиная с снизу находящихся строк(кроме последней-только что добавленной)
            
            if (position != m_Grid.RowDefinitions.Count)
            {
                // Bottom-up from the old last row, for the same reason as in AddColumns. For
                // example, 2 rows with AddRows(0, 1) moves row 1 to 2 and then row 0 to 1.
                for (int i = (m_Grid.RowDefinitions.Count - count) - 1; i >= position; i--)
                {
                    foreach (UIElement element in m_Grid.Children)
                    {
                        if (element is LaborantTableControl || element is GridSplitter)
                        {
                            int row = Grid.GetRow(element);
                            if (row == i)
                            {
                                Grid.SetRow(element, i + count);
                            }
                        }
                    }
                }
            }

            // One new cell for each new row and each column.
            for (int j = 0; j < count; j++)
            {
                for (int i = 0; i < m_Grid.ColumnDefinitions.Count; i++)
                {
                    LaborantTableControl newLtc = new LaborantTableControl();
                    newLtc.Margin = new Thickness(1);
                    newLtc.InitializeComponent();
                    newLtc.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    newLtc.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                    Grid.SetRow(newLtc, (position + j));
                    Grid.SetColumn(newLtc, i);
                    Corner parentCorner = (Corner)(((int)(this.MenuCorner + 1)) % 4);
                    newLtc.MenuCorner = parentCorner;
                    this.m_Grid.Children.Add(newLtc);

                }
            }
            //Сбросить все сплиттеры и перерисовать их заново
            ResetSplitters();
            //Выставить корректно меню
            this.m_Grid.Children.Remove(this.m_Menu);

            // Puts the menu back in its corner cell of the enlarged grid.
            switch (this.MenuCorner)
            {
                case Corner.RightTop:
                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
                case Corner.LeftTop:

                    Grid.SetRow(this.m_Menu, 0);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.LeftBottom:
                    Grid.SetRow(this.m_Menu, m_Grid.RowDefinitions.Count - 1);
                    Grid.SetColumn(this.m_Menu, 0);
                    break;
                case Corner.RightBottom:
                    Grid.SetRow(this.m_Menu, m_Grid.RowDefinitions.Count - 1);
                    Grid.SetColumn(this.m_Menu, Math.Max(m_Grid.ColumnDefinitions.Count - 1, 0));
                    break;
            }
            this.m_Grid.Children.Add(this.m_Menu);
        }

        /// <summary>
        /// Deletes every splitter and creates one per row and one per column, with the same
        /// settings as FillGrid.
        /// </summary>
        private void ResetSplitters()
        {
            //пересоздаем все GridSplitter-ы заново
            for (int i = this.m_Grid.Children.Count - 1; i >=0; i--)
            {
                // Backwards removal keeps the indexes that remain to be visited valid.
                UIElement ui = this.m_Grid.Children[i];
                if (ui is GridSplitter)
                {
                    this.m_Grid.Children.RemoveAt(i);
                }
            }

            int columns = m_Grid.ColumnDefinitions.Count;
            int rows = m_Grid.RowDefinitions.Count;
            for (int r = 0; r < rows; r++)
            {
                GridSplitter gs = new GridSplitter();
                gs.ResizeDirection = GridResizeDirection.Rows;
                gs.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
                gs.Height = 2;
                gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                gs.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                Panel.SetZIndex(gs, 1);
                Grid.SetRow(gs, r);
                // Grid spans must be at least 1, so an empty grid still gets a valid ColumnSpan.
                Grid.SetColumnSpan(gs, Math.Max(columns, 1));
                m_Grid.Children.Add(gs);
            }

            for (int c = 0; c < columns; c++)
            {
                GridSplitter gs = new GridSplitter();
                gs.ResizeDirection = GridResizeDirection.Columns;
                gs.ResizeBehavior = GridResizeBehavior.CurrentAndNext;
                gs.Width = 2;
                gs.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                gs.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                Panel.SetZIndex(gs, 1);
                Grid.SetColumn(gs, c);
                // Same lower bound of 1 for RowSpan when no rows are left.
                Grid.SetRowSpan(gs, Math.Max(rows, 1));
                m_Grid.Children.Add(gs);
            }
        }

        
    }
}
