/*
 * Stand-in for SourceGrid's cell editors (SourceGrid.Cells.Editors), which NuGet does not serve.
 * An editor makes the control the grid places over a cell while it is edited, and turns the
 * edited text back into the cell's value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SourceGrid.Cells.Editors
{
    public abstract class EditorBase
    {
        protected EditorBase(Type valueType)
        {
            ValueType = valueType;
            EnableEdit = true;
        }

        public Type ValueType { get; private set; }
        public bool EnableEdit { get; set; }

        public virtual string ValueToDisplayString(object value)
        {
            return Convert.ToString(value);
        }

        public abstract Control CreateControl(string text);
        public abstract object GetEditedValue(Control control);
    }

    public class TextBox : EditorBase
    {
        public TextBox(Type valueType) : base(valueType) { }

        public override Control CreateControl(string text)
        {
            return new System.Windows.Forms.TextBox { Text = text, BorderStyle = BorderStyle.FixedSingle };
        }

        public override object GetEditedValue(Control control)
        {
            if (ValueType == typeof(string) || ValueType == null)
                return control.Text;
            return TypeDescriptor.GetConverter(ValueType).ConvertFromString(control.Text);
        }
    }
}
