// Stand-in for the package Swashbuckle.Core, which is not served here: only the two attributes
// that the controllers carry, as metadata. No Swagger document is generated from them.
using System;
using System.Net;

namespace Swashbuckle.Swagger.Annotations
{
    /// <summary>
    /// Quita las respuestas por defecto de la documentación
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class SwaggerResponseRemoveDefaultsAttribute : Attribute
    {
    }

    /// <summary>
    /// Respuesta documentada de una acción
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
    public class SwaggerResponseAttribute : Attribute
    {
        /// <summary>
        /// Código de estado
        /// </summary>
        public HttpStatusCode StatusCode { get; }

        /// <summary>
        /// Tipo del contenido
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SwaggerResponseAttribute(HttpStatusCode p_estado)
        {
            this.StatusCode = p_estado;
        }
    }
}
