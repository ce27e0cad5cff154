/*
 * Turns on friendly URLs for the route table, with automatic redirects to those URLs switched off.
 */
using Microsoft.AspNet.FriendlyUrls;
using System.Web.Routing;

namespace WebApplication2
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            var settings = new FriendlyUrlSettings();
            settings.AutoRedirectMode = RedirectMode.Off;
            routes.EnableFriendlyUrls(settings);
        }
    }
}
