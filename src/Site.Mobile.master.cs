/*
 * Code-behind for the mobile master page, whose load handler is empty.
 */
using System;
using System.Web.UI;

namespace WebApplication2
{
    public partial class Site_Mobile : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
