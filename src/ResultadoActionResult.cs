using System.Web.Http;
using System.Web.Http.Results;

namespace Dalrazo.Api
{
    /// <summary>
    /// Resultados de las acciones
    /// </summary>
    public static class ResultadoActionResult
    {
        /// <summary>
        /// Respuesta 200 con el contenido negociado por el controlador
        /// </summary>
        public static IHttpActionResult EsOk<T>(ApiController p_controlador, T p_contenido)
        {
            return new OkNegotiatedContentResult<T>(p_contenido, p_controlador);
        }
    }
}
