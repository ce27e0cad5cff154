/*
 * Shows a fixed list of employees in a Telerik RadGrid whose custom columns filter through
 * drop-down lists. On each load, every custom filtering column gets a one-column table of
 * distinct, sorted values drawn from the same in-memory list that NeedDataSource binds to the
 * grid. A "ClearFilters" command resets every column's filter and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Telerik.Web.UI;

namespace WebApplication2
{
    public partial class _Default : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // EmpId is the grid's row key; it must match a property of Employee.
            RadGrid1.MasterTableView.DataKeyNames = new string[] { "EmpId" };
            // The foreach casts each column to GridBoundColumn, so a column of any other type
            // throws here.
            foreach (GridBoundColumn column in RadGrid1.MasterTableView.Columns)
            {
                // ListDataSource is a plain field with no view-state storage, so it is set again
                // on every load, including postbacks.
                if (column is MyCustomFilteringColumn)
                {
                    (column as MyCustomFilteringColumn).ListDataSource = GetFilterTable(column.DataField);
                }
            }
        }

        protected void RadGrid1_ItemCommand(object source, GridCommandEventArgs e)
        {
            if (e.CommandName == "ClearFilters")
            {
                foreach (GridColumn column in RadGrid1.MasterTableView.Columns)
                {
                    // Clearing only the expression would leave stale values in the filter
                    // controls, so each column is reset as well.
                    column.CurrentFilterFunction = GridKnownFunction.NoFilter;
                    column.CurrentFilterValue = string.Empty;
                }
                RadGrid1.MasterTableView.FilterExpression = string.Empty;
                // Rebind raises NeedDataSource, which supplies the unfiltered list again.
                RadGrid1.MasterTableView.Rebind();
            }
        }

        public List<Employee> GetDataSource()
        {
           // The list is rebuilt on every call, so the grid and the filter tables read the same
           // eight rows.
           return new List<Employee>()
            {
                 new Employee() { EmpId=1, EmpName="John OR Smith" },
                 new Employee() { EmpId=2, EmpName="Smith" },
                 new Employee() { EmpId=3, EmpName="Smith" },
                 new Employee() { EmpId=4, EmpName="John AND Smith" },
                 new Employee() { EmpId=5, EmpName="Michael" },
                 new Employee() { EmpId=6, EmpName="Ella" },
                 new Employee() { EmpId=7, EmpName="Michael" },
                 new Employee() { EmpId=8, EmpName="John OR Michael" },
                
            };
        }

        protected void RadGrid1_NeedDataSource(object sender, GridNeedDataSourceEventArgs e)
        {
            RadGrid1.DataSource = GetDataSource();
        }

        /// <summary>
        /// Builds the drop-down items for one column from the same rows the grid shows.
        /// </summary>
        protected DataTable GetFilterTable(string field)
        {

            DataTable table = new DataTable();
            List<object> list = new List<object>();

            foreach (Employee obj in GetDataSource())
            {
                // Ids are added without a duplicate check; names are de-duplicated, so the eight
                // rows give six names.
                if (field == "EmpId")
                    list.Add(obj.EmpId);
                else
                {
                    if (!list.Contains(obj.EmpName))
                        list.Add(obj.EmpName);
                }
            }

            // Removes one empty entry so the drop-down never offers a blank item.
            if (list.Contains(string.Empty))
                list.Remove(string.Empty);

            // For names the order becomes Ella, John AND Smith, John OR Michael, John OR Smith,
            // Michael, Smith.
            list.Sort();

            // The column is named after the field because the drop-down uses that name as both
            // text and value field.
            table.Columns.Add(field, Type.GetType("System.String"));
            foreach (object value in list)
            {
                table.Rows.Add(new object[] { value });
            }
            return table;
        }
    }

    public class Employee
    {
        public int EmpId { get; set; }
        public string EmpName { get; set; }
    }
}
