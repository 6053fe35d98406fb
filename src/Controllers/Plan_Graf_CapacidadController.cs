using Dalrazo.Api.Bd;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Web.Http;
using System.Web.Http.ModelBinding;

namespace Dalrazo.Api.Controllers
{
    /// <summary>
    /// Informes para el gráfico de capacidad
    /// </summary>
    [SwaggerResponseRemoveDefaults]
    public class Plan_Graf_CapacidadController : ApiController
    {
        /// <summary>
        /// Informes para el gráfico de capacidad
        /// </summary>
        /// <param name="p_conexion">Conexión inyectada</param>
        /// <param name="p_peticion">Petición al servicio</param>
        /// <param name="p_usuario">Usuario realizando la transacción, si no se informa se identifica por Windows</param>
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(Models.Plan_Graf_Capacidad.Get_Respuesta[]))]
        [Cacheado]
        public IHttpActionResult Get([ModelBinder] IDbConnection p_conexion, [FromUri] Models.Plan_Graf_Capacidad.Get_Peticion p_peticion, [ModelBinder] Models.UsuarioPeticion p_usuario)
        {
            // Runs in a transaction from UtilidadesBd, with the response cached by the Cacheado
            // attribute.
            return UtilidadesBd.Ejecutar(p_conexion, (IDbTransaction p_transaccion) =>
            {
                // The request filters pass through unchanged; the int N_SEMANAS becomes decimal?
                // to match the NUMBER parameter. Because ToArray runs inside the transaction,
                // every row is read before it ends.
                return ResultadoActionResult.EsOk(this, Bd.Planif_pkg.DAME_LISTA_CAPACIDAD(
                    p_transaccion,
                    p_peticion.EMPGRUPO_COD,
                    p_peticion.EMP_COD,
                    p_peticion.GPSECC_COD,
                    p_peticion.GPMAQGRUPO_COD,
                    p_peticion.GPMAQ_COD,
                    p_peticion.F_DESDE,
                    p_peticion.F_HASTA,
                    p_peticion.N_SEMANAS
                ).Select(p_registro => new Models.Plan_Graf_Capacidad.Get_Respuesta(
                        p_registro.COL_TEXT,
                        p_registro.CAPACIDAD,
                        p_registro.OCUPACION
                    )).ToArray());
            });
        }
    }
}
