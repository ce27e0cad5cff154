using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;

namespace WebApplication2 {
    public partial class ViewSwitcher : System.Web.UI.UserControl {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }
        protected void Page_Load(object sender, EventArgs e) {
            // Mobile or desktop is decided per request by the friendly URL resolver.
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));

            // Swap the view type string to make it easier to deal with.
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            // VS 2013 scaffolding automatically names this route; but if you customize your routes,
            // then this name may not be correct
            const string switchViewRouteName = "AspNet.FriendlyUrls.SwitchView";

            var switchViewRoute = RouteTable.Routes[switchViewRouteName];
            if (switchViewRoute == null) {
                // No view switcher -- we may be in a single-view project
                this.Visible = false;
                return;
            }

            SwitchUrl = GetRouteUrl(switchViewRouteName, new { newView = AlternateView, fromMobile = true });
            // The encoded raw URL lets the switch route send the visitor back to the current page,
            // query string included.
            SwitchUrl += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
        }
    }
}
