/*
 * A column style for the WinForms DataGrid that edits cells in one shared control and paints the
 * other cells as plain text. Edit puts the control on the grid over the cell, copies the cell
 * value into the property named by GetBoundPropertyName, and marks the column as editing. Commit
 * writes that property back to the row and hides the control. Abort and ConcedeFocus hide it
 * without writing. Cell sizes come from the hosted control's font, while painting uses the grid's
 * font.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DataGridCustomColumns
{
    /// <summary>
    /// A DataGrid column whose cells are edited in one hosted control. The control is made once by
    /// CreateHostedControl and shown over the cell being edited; GetBoundPropertyName names its
    /// property that carries the cell value.
    /// </summary>
    public abstract class DataGridCustomColumnBase : DataGridColumnStyle
    {
        /// <summary>
        /// Created on first access to HostedControl and then reused for every row.
        /// </summary>
        private Control _hostedControl;
        /// <summary>
        /// Set by Edit and cleared by Commit or Abort. Commit writes back only while it is set, so
        /// a Commit without an Edit changes no data.
        /// </summary>
        private bool _emEdicao;

        protected abstract Control CreateHostedControl();

        protected abstract string GetBoundPropertyName();

        public Control HostedControl
        {
            get
            {
                if (_hostedControl == null)
                {
                    _hostedControl = CreateHostedControl();
                    _hostedControl.Visible = false;
                }
                return _hostedControl;
            }
        }

        private PropertyInfo PropriedadeLigada
        {
            // Looked up by name on each use. A name the control's type lacks gives null, and Edit
            // and Commit then fail on it.
            get { return HostedControl.GetType().GetProperty(GetBoundPropertyName()); }
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            DataGrid grelha = DataGridTableStyle.DataGrid;
            // Added on first use, or after a grid change, so that Bounds are in the grid's
            // coordinates.
            if (HostedControl.Parent != grelha)
                grelha.Controls.Add(HostedControl);

            object valor = GetColumnValueAtRow(source, rowNum);
            // DBNull is shown as NullText and any other value as its string, so the bound property
            // must accept a string.
            PropriedadeLigada.SetValue(HostedControl, valor == DBNull.Value ? NullText : valor.ToString(), null);
            HostedControl.Bounds = bounds;
            // Disabled when either the grid asks for read-only or the column itself is ReadOnly.
            HostedControl.Enabled = !(readOnly || ReadOnly);
            HostedControl.Visible = cellIsVisible;
            HostedControl.Focus();
            _emEdicao = true;
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            if (!_emEdicao)
                return true;
            _emEdicao = false;
            // Stores the bound property's value unconverted in the row through the
            // CurrencyManager.
            SetColumnValueAtRow(dataSource, rowNum, PropriedadeLigada.GetValue(HostedControl, null));
            HostedControl.Visible = false;
            Invalidate();
            // Returns true in every case, so a commit is never refused.
            return true;
        }

        protected override void Abort(int rowNum)
        {
            _emEdicao = false;
            HostedControl.Visible = false;
            Invalidate();
        }

        protected override void ConcedeFocus()
        {
            // Only hides the control; the editing flag stays set, so a later Commit still writes
            // the control's value.
            HostedControl.Visible = false;
        }

        protected override int GetMinimumHeight()
        {
            // Font height plus 4 px; for example, a 13 px font gives 17 px rows. This is also the
            // preferred height.
            return HostedControl.Font.Height + 4;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return GetMinimumHeight();
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // Measured text rounded up, plus 4 px of width.
            Size texto = Size.Ceiling(g.MeasureString(Convert.ToString(value), HostedControl.Font));
            return new Size(texto.Width + 4, GetMinimumHeight());
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            // Defaults to the system window colours; the overload at 353 defaults to left
            // alignment.
            Paint(g, bounds, source, rowNum, SystemBrushes.Window, SystemBrushes.WindowText, alignToRight);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            object valor = GetColumnValueAtRow(source, rowNum);
            string texto = valor == DBNull.Value ? NullText : Convert.ToString(valor);
            // NoWrap keeps each value on one line, and drawing into bounds clips what does not
            // fit.
            StringFormat formato = new StringFormat(StringFormatFlags.NoWrap);
            formato.Alignment = Alignment == HorizontalAlignment.Right ? StringAlignment.Far
                : Alignment == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
            g.FillRectangle(backBrush, bounds);
            // Uses the grid's font here, although sizes are measured with the hosted control's
            // font.
            g.DrawString(texto, DataGridTableStyle.DataGrid.Font, foreBrush, bounds, formato);
        }
    }
}
