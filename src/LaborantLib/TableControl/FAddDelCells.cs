/*
 * A modal WinForms dialog that asks which kind of table cells to add or delete, at which position
 * and how many. The caller sets Mode, shows the dialog and, on OK, reads Cells, Position and
 * Count. The constructor builds the form through FTableDialog.LayOut, which also adds the OK and
 * Cancel buttons.
 */
using System;
using System.Windows.Forms;
using Editor;

namespace LaborantLib.TableControl
{
    ///<summary>Диалог добавления или удаления строк и столбцов таблицы</summary>
    public class FAddDelCells : Form
    {
        public enum ModeEnum { AddCells, DeleteCells }
        public enum CellsEnum { Rows, Columns }

        ModeEnum m_Mode;
        ComboBox m_Cells = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// The constructor sets the upper bound to the larger of the table's row and column counts,
        /// whichever kind is chosen. With 3 rows and 5 columns, any position from 0 to 5 can be
        /// entered, and an empty grid allows only 0.
        /// </summary>
        NumericUpDown m_Position = new NumericUpDown { Minimum = 0 };
        NumericUpDown m_Count = new NumericUpDown { Minimum = 1, Maximum = 100, Value = 1 };

        public FAddDelCells(LaborantTableControl table)
        {
            m_Cells.Items.AddRange(new object[] { "Строки", "Столбцы" });
            m_Cells.SelectedIndex = 0;
            //позиция начинается с 0
            m_Position.Maximum = Math.Max(table.Grid.RowDefinitions.Count, table.Grid.ColumnDefinitions.Count);
            FTableDialog.LayOut(this, new Label { Text = "Что:", AutoSize = true }, m_Cells, new Label { Text = "Позиция (с 0):", AutoSize = true }, m_Position,
                new Label { Text = "Количество:", AutoSize = true }, m_Count);
            Mode = ModeEnum.AddCells;
        }

        public ModeEnum Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;
                Text = value == ModeEnum.AddCells ? "Добавить строки или столбцы" : "Удалить строки или столбцы";
            }
        }

        public CellsEnum Cells
        {
            get { return m_Cells.SelectedIndex == 0 ? CellsEnum.Rows : CellsEnum.Columns; }
        }

        public int Position
        {
            get { return (int)m_Position.Value; }
        }

        public int Count
        {
            get { return (int)m_Count.Value; }
        }
    }
}
