/*
 * Two grid column types that differ only in the control they host. The first is a borderless
 * multiline TextBox aligned like the column, and the second is a drop-down-list ComboBox. Both
 * bind the control's Text property.
 */
using System.Windows.Forms;
namespace DataGridCustomColumns {
    public class DataGridCustomTextBoxColumn : DataGridCustomColumnBase
    {
        public virtual TextBox TextBox
        {
            // Yields null whenever the hosted control is not a TextBox.
            get { return HostedControl as TextBox; }   
        }

        protected override string GetBoundPropertyName()
        {
            return "Text";
        }

        protected override System.Windows.Forms.Control CreateHostedControl()
        {
            TextBox txtBox = new TextBox();

            txtBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

            txtBox.Multiline = true;

            txtBox.TextAlign = Alignment;
            return txtBox;
        }
    }

    public class DataGridCustomComboBoxColumn : DataGridCustomTextBoxColumn
    {
        protected override System.Windows.Forms.Control CreateHostedControl()
        {
            return new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
        }

    }
}
