/*
 * Routes every Web API request by URL as api/{controller}/{action}; there is no id segment and no
 * default, so both names are required.
 */
using System.Web.Http;

namespace MedicalManage
{
    /// <summary>
    /// Web API 路由配置
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{action}");
        }
    }
}
