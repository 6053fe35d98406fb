using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;

namespace Dalrazo.Api.Models
{
    /// <summary>
    /// Opciones de la petición que se envían al paquete
    /// </summary>
    public class Opciones
    {
        /// <summary>
        /// Filtros: columna y valor
        /// </summary>
        public Dictionary<string, string> FILTROS { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Tabla de filtros sobre las columnas de T
        /// </summary>
        public static TablaFiltros<T> Para<T>()
        {
            return new TablaFiltros<T>();
        }

        /// <summary>
        /// Rellena los filtros con los pares de la consulta cuya clave declara GetConfig() del controlador
        /// </summary>
        public class Binder : IModelBinder
        {
            /// <summary>
            /// Crea las opciones de la petición
            /// </summary>
            public bool BindModel(HttpActionContext p_contexto, ModelBindingContext p_enlace)
            {
                IDictionary<string, string> v_claves = (IDictionary<string, string>)p_contexto.ControllerContext.ControllerDescriptor.ControllerType
                    .GetMethod("GetConfig", BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
                Opciones v_opciones = new Opciones();
                foreach (KeyValuePair<string, string> v_par in p_contexto.Request.GetQueryNameValuePairs().Where(p_par => v_claves.ContainsKey(p_par.Key)))
                    v_opciones.FILTROS[v_claves[v_par.Key]] = v_par.Value;
                p_enlace.Model = v_opciones;
                return true;
            }
        }
    }
}
