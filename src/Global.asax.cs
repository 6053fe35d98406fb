using System.Web.Http;

namespace Dalrazo.Api
{
    /// <summary>
    /// Aplicación web
    /// </summary>
    public class WebApiApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Configura Web API al arrancar
        /// </summary>
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
