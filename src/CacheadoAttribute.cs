using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Caching;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace Dalrazo.Api
{
    /// <summary>
    /// Guarda durante 60 segundos la respuesta correcta de una petición y la devuelve sin ejecutar la acción
    /// </summary>
    public class CacheadoAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// Devuelve la respuesta guardada para la URI de la petición
        /// </summary>
        public override void OnActionExecuting(HttpActionContext p_contexto)
        {
            Tuple<byte[], MediaTypeHeaderValue> v_guardada = MemoryCache.Default.Get(p_contexto.Request.RequestUri.AbsoluteUri) as Tuple<byte[], MediaTypeHeaderValue>;
            if (v_guardada == null)
                return;
            p_contexto.Response = p_contexto.Request.CreateResponse(HttpStatusCode.OK);
            p_contexto.Response.Content = new ByteArrayContent(v_guardada.Item1);
            p_contexto.Response.Content.Headers.ContentType = v_guardada.Item2;
        }

        /// <summary>
        /// Guarda la respuesta correcta bajo la URI de la petición
        /// </summary>
        public override void OnActionExecuted(HttpActionExecutedContext p_contexto)
        {
            if (p_contexto.Response?.StatusCode != HttpStatusCode.OK || p_contexto.Response.Content == null)
                return;
            byte[] v_cuerpo = p_contexto.Response.Content.ReadAsByteArrayAsync().Result;
            MemoryCache.Default.Set(p_contexto.Request.RequestUri.AbsoluteUri, Tuple.Create(v_cuerpo, p_contexto.Response.Content.Headers.ContentType), DateTimeOffset.Now.AddSeconds(60));
        }
    }
}
