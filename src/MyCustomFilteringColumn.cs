/*
 * A RadGrid bound column whose filter cell shows a drop-down list in place of the controls the
 * base class builds. The page assigns ListDataSource before the filter cell is set up; choosing an
 * item posts back and fires an EqualTo Filter command for this column. Telerik then reads the
 * drop-down's selected value as the filter value and puts it back into the list when the cell is
 * rendered again.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;

namespace WebApplication2
{
    public class MyCustomFilteringColumn : GridBoundColumn
    {
        private object listDataSource = null;

        protected override void SetupFilterControls(TableCell cell)
        {
            base.SetupFilterControls(cell);
            // Drops the control at index 0, then inserts the drop-down there.
            cell.Controls.RemoveAt(0);
            DropDownList list = new DropDownList();

            // Each column gets a distinct ID because DataField is part of it.
            list.ID = "list" + DataField;
            list.AutoPostBack = true;
            list.SelectedIndexChanged += new EventHandler(list_SelectedIndexChanged);
            cell.Controls.AddAt(0, list);
            // After the insertion, index 1 holds what was second in the base layout, so that
            // control goes too.
            cell.Controls.RemoveAt(1);

            list.DataTextField = DataField;
            list.DataValueField = DataField;
            list.DataSource = ListDataSource;
        }

        private void list_SelectedIndexChanged(object sender, EventArgs e)
        {
            GridFilteringItem filterItem = (sender as DropDownList).NamingContainer as GridFilteringItem;
            // Both branches fire the same EqualTo command.
            if (DataType == Type.GetType("System.Int32") || DataType == Type.GetType("System.Int16") || DataType == Type.GetType("System.Int64"))
            {
                filterItem.FireCommandEvent("Filter", new Pair("EqualTo", UniqueName));
            }
            else
                filterItem.FireCommandEvent("Filter", new Pair("EqualTo", UniqueName));
        }

        public object ListDataSource
        {
            get
            {
                return listDataSource;
            }
            set
            {
                listDataSource = value;
            }
        }

        protected override void SetCurrentFilterValueToControl(TableCell cell)
        {
            base.SetCurrentFilterValueToControl(cell);
            // Relies on SetupFilterControls having put the drop-down at index 0.
            DropDownList control = (DropDownList)cell.Controls[0];
            // With no filter set, the list keeps its default selection.
            if (CurrentFilterValue != string.Empty)
            {
                control.SelectedValue = CurrentFilterValue;
            }
        }
        protected override string GetCurrentFilterValueFromControl(TableCell cell)
        {
            DropDownList control = (DropDownList)cell.Controls[0];
            return control.SelectedValue;
        }

        protected override string GetFilterDataField()
        {
            return DataField;
        }


    }
}
