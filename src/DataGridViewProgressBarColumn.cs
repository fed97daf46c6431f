/*
 * Defines a grid column whose cells must be progress-bar cells, and keeps the range bounds of its
 * template and of every existing row's cell in step when either bound changes.
 */
using System;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    class DataGridViewProgressBarColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewProgressBarColumn()
        {
            this.CellTemplate = new DataGridViewProgressBarCell();
        }

        public override System.Windows.Forms.DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Any other cell type is rejected with InvalidCastException, which is what keeps
                // the casts in Maximum and Mimimum valid.
                if (!(value is niconicoSeigaGetter.DataGridViewProgressBarCell))
                {
                    throw new InvalidCastException("DataGridViewProgressBarCellオブジェクトを指定してください。");
                }

                base.CellTemplate = value;
            }
        }

        public int Maximum
        {
            get
            {
                return ((DataGridViewProgressBarCell)(this.CellTemplate)).Maximum;
            }
            set
            {
                // An unchanged value returns before touching rows. Otherwise the template is
                // updated first so rows added later start with the new value.
                if (this.Maximum == value)
                {
                    return;
                }

                ((DataGridViewProgressBarCell)(this.CellTemplate)).Maximum = value;

                // A column not yet placed in a grid only needs its template changed.
                if (this.DataGridView == null)
                {
                    return;
                }

                for (int i = 0, cnt = this.DataGridView.RowCount; i < cnt; i++)
                {
                    // SharedRow reaches each row without forcing it to be unshared, and the cell
                    // at this column's index is updated directly.
                    DataGridViewRow r = this.DataGridView.Rows.SharedRow(i);
                    ((DataGridViewProgressBarCell)r.Cells[this.Index]).Maximum = value;
                }
            }
        }

        /// <summary>
        /// Mirrors Maximum for the lower bound, with the same early return, template-first update
        /// and row walk.
        /// </summary>
        public int Mimimum
        {
            get
            {
                return ((DataGridViewProgressBarCell)(this.CellTemplate)).Mimimum;
            }
            set
            {
                if (this.Mimimum == value)
                {
                    return;
                }

                ((DataGridViewProgressBarCell)(this.CellTemplate)).Mimimum = value;

                if (this.DataGridView == null)
                {
                    return;
                }

                for (int i = 0, cnt = this.DataGridView.RowCount; i < cnt; i++)
                {
                    DataGridViewRow r = this.DataGridView.Rows.SharedRow(i);
                    ((DataGridViewProgressBarCell)r.Cells[this.Index]).Mimimum = value;
                }
            }
        }
    }
}
