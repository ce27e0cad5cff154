// Stand-in for Microsoft.AspNet.FriendlyUrls, which no registry serves here: written from this site's
// callers, it serves pages without their extension and switches between the desktop and mobile views.
using System.IO;
using System.Web;
using System.Web.Compilation;
using System.Web.Routing;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode
    {
        Off
    }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class FriendlyUrlExtensions
    {
        /// <summary>
        /// Registers the view switch route, then the pages: with redirects off, a page answers both with and
        /// without its extension.
        /// </summary>
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            // Existing .aspx files pass through the page route too, so that they get the current view's master.
            routes.RouteExistingFiles = true;
            routes.Add("AspNet.FriendlyUrls.SwitchView", new Route("__FriendlyUrls_SwitchView/{newView}/{fromMobile}", new SwitchViewHandler()));
            routes.Add(new PageRoute());
        }
    }

    /// <summary>
    /// Records the chosen view in a cookie and sends the visitor back to ReturnUrl.
    /// </summary>
    class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Cookies.Add(new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookie, (string)context.Request.RequestContext.RouteData.Values["newView"]));
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "~/");
        }
    }

    /// <summary>
    /// Maps ~/Name and ~/Name.aspx to the page ~/Name.aspx, and a folder to its Default.aspx; in mobile view the
    /// page's master X.Master is replaced by X.Mobile.Master where that file exists.
    /// </summary>
    class PageRoute : RouteBase, IRouteHandler
    {
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            string path = httpContext.Request.AppRelativeCurrentExecutionFilePath;
            if (path.EndsWith("/"))
                path += "Default";
            if (!path.EndsWith(".aspx"))
                path += ".aspx";
            if (!File.Exists(httpContext.Server.MapPath(path)))
                return null;
            RouteData data = new RouteData(this, this);
            data.DataTokens["path"] = path;
            return data;
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            Page page = (Page)BuildManager.CreateInstanceFromVirtualPath((string)requestContext.RouteData.DataTokens["path"], typeof(Page));
            page.PreInit += delegate
            {
                if (page.MasterPageFile == null || !WebFormsFriendlyUrlResolver.IsMobileView(requestContext.HttpContext))
                    return;
                string mobile = Path.ChangeExtension(page.MasterPageFile, ".Mobile" + Path.GetExtension(page.MasterPageFile));
                if (File.Exists(requestContext.HttpContext.Server.MapPath(mobile)))
                    page.MasterPageFile = mobile;
            };
            return page;
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public class WebFormsFriendlyUrlResolver
    {
        internal const string ViewCookie = "FriendlyUrlsView";

        /// <summary>
        /// The view that the visitor chose, else whether the browser is a mobile device.
        /// </summary>
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie cookie = httpContext.Request.Cookies[ViewCookie];
            return cookie != null ? cookie.Value == "Mobile" : httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
