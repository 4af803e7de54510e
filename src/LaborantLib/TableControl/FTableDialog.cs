/*
 * The table-creation dialog asks for a column count and a row count, each from 1 to 100 and 2 by
 * default. Its static LayOut also builds the FAddDelCells dialog.
 */
using System.Windows.Forms;

namespace LaborantLib.TableControl
{
    ///<summary>Диалог создания таблицы: число столбцов и строк</summary>
    public class FTableDialog : Form
    {
        NumericUpDown m_ColCount = new NumericUpDown { Minimum = 1, Maximum = 100, Value = 2 };
        NumericUpDown m_RowCount = new NumericUpDown { Minimum = 1, Maximum = 100, Value = 2 };

        public FTableDialog()
        {
            Text = "Создать таблицу";
            LayOut(this, new Label { Text = "Столбцы:", AutoSize = true }, m_ColCount, new Label { Text = "Строки:", AutoSize = true }, m_RowCount);
        }

        ///<summary>Раскладывает подписи и поля диалога в два столбца и добавляет кнопки OK и Отмена</summary>
        internal static void LayOut(Form form, params Control[] labelsAndFields)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // A button that carries a DialogResult closes a form shown with ShowDialog and returns
            // that result. AcceptButton and CancelButton also map Enter and Escape to these two
            // buttons.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            // With two columns the panel fills row by row, so the controls must come as
            // label-and-field pairs to stay side by side. OK and Cancel then make up the last row.
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            layout.Controls.AddRange(labelsAndFields);
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            form.Controls.Add(layout);
        }

        public int ColCount
        {
            get { return (int)m_ColCount.Value; }
        }

        public int RowCount
        {
            get { return (int)m_RowCount.Value; }
        }
    }
}
