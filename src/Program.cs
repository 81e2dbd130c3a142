/*
 * Runs the Web API as a self-hosted console process. It listens on the BaseAddress app setting,
 * registers the routes, serves until Enter is pressed, then closes.
 */
using System;
using System.Configuration;
using System.Web.Http.SelfHost;

namespace MedicalManage
{
    /// <summary>
    /// 自助机后台：自宿主启动
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var config = new HttpSelfHostConfiguration(ConfigurationManager.AppSettings["BaseAddress"]);
            WebApiConfig.Register(config);
            using (var server = new HttpSelfHostServer(config))
            {
                // Blocks until the listener is open, so the address printed next is already
                // accepting requests.
                server.OpenAsync().Wait();
                Console.WriteLine("已启动：" + config.BaseAddress + "，按回车键退出");
                Console.ReadLine();
                // Waits for shutdown to finish before the server is disposed.
                server.CloseAsync().Wait();
            }
        }
    }
}
