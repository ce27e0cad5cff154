// Stand-in for Telerik.Web.UI, which no registry serves here: written from this site's callers, a grid
// that renders its items as a plain table and filters them by a filter control per column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public delegate void GridNeedDataSourceEventHandler(object sender, GridNeedDataSourceEventArgs e);

    public delegate void GridCommandEventHandler(object sender, GridCommandEventArgs e);

    public class GridNeedDataSourceEventArgs : EventArgs
    {
    }

    public class GridCommandEventArgs : CommandEventArgs
    {
        public GridCommandEventArgs(CommandEventArgs e) : base(e)
        {
        }
    }

    /// <summary>
    /// A table of a header row, the command row, the filter row and a row per item that FilterExpression
    /// selects: the filters are kept in view state, the rows rebuilt on every request.
    /// </summary>
    [ControlBuilder(typeof(RadGridBuilder)), ParseChildren(false)]
    public class RadGrid : WebControl, INamingContainer
    {
        private GridFilteringItem filterItem;

        public event GridNeedDataSourceEventHandler NeedDataSource;

        public event GridCommandEventHandler ItemCommand;

        public GridTableView MasterTableView { get; private set; }

        public object DataSource { get; set; }

        public bool AllowFilteringByColumn { get; set; }

        protected override void AddParsedSubObject(object obj)
        {
            if (obj is GridTableView)
            {
                MasterTableView = (GridTableView)obj;
                MasterTableView.Owner = this;
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Table; }
        }

        /// <summary>
        /// Builds the rows after the page's Page_Load, in time for the filter row's posted values to load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Bind();
        }

        internal void Bind()
        {
            if (NeedDataSource != null)
                NeedDataSource(this, new GridNeedDataSourceEventArgs());
            List<GridColumn> columns = MasterTableView.Columns;
            DataTable table = new DataTable();
            foreach (object item in (IEnumerable)DataSource)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                if (table.Columns.Count == 0)
                    foreach (PropertyDescriptor property in properties)
                        table.Columns.Add(property.Name, property.PropertyType);
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => properties[c.ColumnName].GetValue(item)).ToArray());
            }

            Controls.Clear();
            TableRow header = new TableRow();
            foreach (GridBoundColumn column in columns)
            {
                column.DataType = table.Columns[column.DataField].DataType;
                header.Cells.Add(new TableHeaderCell { Text = HttpUtility.HtmlEncode(column.HeaderText) });
            }
            AddRow(header);
            if (MasterTableView.CommandItemTemplate != null)
            {
                GridItem commandItem = new GridItem { ID = "CommandItem" };
                commandItem.Cells.Add(new TableCell { ColumnSpan = columns.Count });
                MasterTableView.CommandItemTemplate.InstantiateIn(commandItem.Cells[0]);
                AddRow(commandItem);
            }
            if (AllowFilteringByColumn)
            {
                filterItem = new GridFilteringItem { ID = "FilterItem" };
                foreach (GridColumn column in columns)
                {
                    TableCell cell = new TableCell();
                    column.SetupFilterControls(cell);
                    filterItem.Cells.Add(cell);
                }
                AddRow(filterItem);
                filterItem.DataBind();
                for (int i = 0; i < columns.Count; i++)
                    columns[i].SetCurrentFilterValueToControl(filterItem.Cells[i]);
            }
            foreach (DataRowView item in new DataView(table, MasterTableView.FilterExpression, null, DataViewRowState.CurrentRows))
            {
                TableRow row = new TableRow();
                foreach (GridBoundColumn column in columns)
                    row.Cells.Add(new TableCell { Text = HttpUtility.HtmlEncode(Convert.ToString(item[column.DataField])) });
                AddRow(row);
            }
        }

        private void AddRow(TableRow row)
        {
            // The rows are rebuilt on every request: only the grid's own state is kept.
            row.EnableViewState = false;
            Controls.Add(row);
        }

        /// <summary>
        /// A command raised inside the grid reaches ItemCommand. "Filter", with Pair(function name, column
        /// UniqueName), first sets that column's filter from its filter control and rebinds afterwards.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs args)
        {
            CommandEventArgs command = args as CommandEventArgs;
            if (command == null)
                return false;
            bool filter = command.CommandName == "Filter";
            if (filter)
            {
                Pair pair = (Pair)command.CommandArgument;
                int index = MasterTableView.Columns.FindIndex(c => c.UniqueName == (string)pair.Second);
                GridColumn column = MasterTableView.Columns[index];
                column.CurrentFilterFunction = (GridKnownFunction)Enum.Parse(typeof(GridKnownFunction), (string)pair.First);
                column.CurrentFilterValue = column.GetCurrentFilterValueFromControl(filterItem.Cells[index]);
                // Values are quoted, so that a name such as "John OR Smith" matches as written.
                MasterTableView.FilterExpression = string.Join(" AND ", MasterTableView.Columns
                    .Where(c => c.CurrentFilterFunction == GridKnownFunction.EqualTo)
                    .Select(c => string.Format("([{0}] = '{1}')", c.GetFilterDataField(), c.CurrentFilterValue.Replace("'", "''"))));
            }
            if (ItemCommand != null)
                ItemCommand(this, new GridCommandEventArgs(command));
            if (filter)
                MasterTableView.Rebind();
            return true;
        }

        protected override object SaveViewState()
        {
            return new object[] { base.SaveViewState(), MasterTableView.FilterExpression,
                MasterTableView.Columns.Select(c => new Pair((int)c.CurrentFilterFunction, c.CurrentFilterValue)).ToArray() };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = (object[])savedState;
            base.LoadViewState(state[0]);
            MasterTableView.FilterExpression = (string)state[1];
            Pair[] filters = (Pair[])state[2];
            for (int i = 0; i < filters.Length; i++)
            {
                MasterTableView.Columns[i].CurrentFilterFunction = (GridKnownFunction)filters[i].First;
                MasterTableView.Columns[i].CurrentFilterValue = (string)filters[i].Second;
            }
        }
    }

    /// <summary>
    /// Parses the grid's MasterTableView element as a control, so that the page parser builds its template.
    /// </summary>
    public class RadGridBuilder : ControlBuilder
    {
        public override Type GetChildControlType(string tagName, IDictionary attribs)
        {
            return tagName == "MasterTableView" ? typeof(GridTableView) : null;
        }
    }

    [ParseChildren(true)]
    public class GridTableView : Control
    {
        public GridTableView()
        {
            Columns = new List<GridColumn>();
        }

        internal RadGrid Owner { get; set; }

        public string[] DataKeyNames { get; set; }

        public List<GridColumn> Columns { get; private set; }

        public ITemplate CommandItemTemplate { get; set; }

        public string FilterExpression { get; set; }

        /// <summary>
        /// Raises NeedDataSource and rebuilds the rows and the filter row.
        /// </summary>
        public void Rebind()
        {
            Owner.Bind();
        }
    }
}
