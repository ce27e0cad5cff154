// Stand-in for Telerik.Web.UI, which no registry serves here: the grid's columns and rows, written from
// this site's callers.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public enum GridKnownFunction
    {
        NoFilter,
        EqualTo
    }

    public class GridColumn
    {
        private string currentFilterValue = string.Empty;

        public GridKnownFunction CurrentFilterFunction { get; set; }

        public string CurrentFilterValue
        {
            get { return currentFilterValue; }
            set { currentFilterValue = value ?? string.Empty; }
        }

        public virtual string UniqueName { get; set; }

        /// <summary>
        /// Puts a text box at 0 and a filter button at 1 into the column's filter cell.
        /// </summary>
        protected internal virtual void SetupFilterControls(TableCell cell)
        {
            cell.Controls.Add(new TextBox());
            cell.Controls.Add(new Button { Text = "Filter" });
        }

        protected internal virtual void SetCurrentFilterValueToControl(TableCell cell)
        {
            TextBox textBox = cell.Controls[0] as TextBox;
            if (textBox != null)
                textBox.Text = CurrentFilterValue;
        }

        protected internal virtual string GetCurrentFilterValueFromControl(TableCell cell)
        {
            return ((TextBox)cell.Controls[0]).Text;
        }

        protected internal virtual string GetFilterDataField()
        {
            return UniqueName;
        }
    }

    public class GridBoundColumn : GridColumn
    {
        public string DataField { get; set; }

        public Type DataType { get; set; }

        public string HeaderText { get; set; }

        public override string UniqueName
        {
            get { return base.UniqueName ?? DataField; }
            set { base.UniqueName = value; }
        }
    }

    /// <summary>
    /// A row of the grid and the naming container of its controls.
    /// </summary>
    public class GridItem : TableRow, INamingContainer
    {
        /// <summary>
        /// Raises a command that bubbles up to the grid, as a button inside the row does.
        /// </summary>
        public void FireCommandEvent(string commandName, object commandArgument)
        {
            RaiseBubbleEvent(this, new CommandEventArgs(commandName, commandArgument));
        }
    }

    public class GridFilteringItem : GridItem
    {
    }
}
