/*
 * Finds a controller for the requested page and runs one request through it, writing HTML to the
 * response. The controller type is looked up in this handler's own assembly by the page's file
 * name, and its OnInit, Process and Render hooks are then called in that order.
 */
namespace Ixlelin.Framework
{
    using Ixlelin.Framework.UI;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;

    /// <summary>
    /// Serves NAME.aspx with the BaseAction Ixlelin.UserPanel.NAMEUI: OnInit, Process, Render.
    /// </summary>
    public class PageHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext oHttpContext)
        {
            // For a request to /Orders.aspx the type looked up is Ixlelin.UserPanel.OrdersUI.
            Type oType = typeof(PageHandler).Assembly.GetType("Ixlelin.UserPanel." + Path.GetFileNameWithoutExtension(oHttpContext.Request.FilePath) + "UI");
            // An unknown name, or a type that does not derive from BaseAction, ends the request
            // with a 404 instead of being instantiated.
            if (oType == null || !typeof(BaseAction).IsAssignableFrom(oType))
            {
                throw new HttpException(404, "Not found");
            }
            BaseAction oAction = (BaseAction)Activator.CreateInstance(oType);
            oHttpContext.Response.ContentType = "text/html; charset=utf-8";
            oAction.OnInit(oHttpContext);
            oAction.Process();
            oAction.Render(new HtmlTextWriter(oHttpContext.Response.Output));
        }
    }
}
