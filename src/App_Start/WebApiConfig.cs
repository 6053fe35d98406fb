using Dalrazo.Api.Models;
using Npgsql;
using System.Configuration;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.ModelBinding;

namespace Dalrazo.Api
{
    /// <summary>
    /// Configuración de Web API
    /// </summary>
    public static class WebApiConfig
    {
        /// <summary>
        /// Registra rutas, formato, enlazadores y filtros
        /// </summary>
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.BindParameter(typeof(IDbConnection), new ConexionBinder());
            config.BindParameter(typeof(Opciones), new Opciones.Binder());
            config.Filters.Add(new ValidarModeloAttribute());
        }

        /// <summary>
        /// Crea la conexión de la petición, que se libera con ella
        /// </summary>
        public class ConexionBinder : IModelBinder
        {
            /// <summary>
            /// Crea la conexión a la base de datos Dalrazo
            /// </summary>
            public bool BindModel(HttpActionContext p_contexto, ModelBindingContext p_enlace)
            {
                NpgsqlConnection v_conexion = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Dalrazo"].ConnectionString);
                p_contexto.Request.RegisterForDispose(v_conexion);
                p_enlace.Model = v_conexion;
                return true;
            }
        }

        /// <summary>
        /// Responde 400 con el estado del modelo cuando no es válido
        /// </summary>
        public class ValidarModeloAttribute : ActionFilterAttribute
        {
            /// <summary>
            /// Comprueba el estado del modelo
            /// </summary>
            public override void OnActionExecuting(HttpActionContext p_contexto)
            {
                if (!p_contexto.ModelState.IsValid)
                    p_contexto.Response = p_contexto.Request.CreateErrorResponse(HttpStatusCode.BadRequest, p_contexto.ModelState);
            }
        }
    }
}
