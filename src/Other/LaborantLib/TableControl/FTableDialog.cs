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
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;

            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            layout.Controls.Add(new Label { Text = "Столбцы:", AutoSize = true });
            layout.Controls.Add(m_ColCount);
            layout.Controls.Add(new Label { Text = "Строки:", AutoSize = true });
            layout.Controls.Add(m_RowCount);
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            Controls.Add(layout);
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
