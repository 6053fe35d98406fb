/*
 * Serves the work calendars, each with its weekly hours, its seven day values and its extra days.
 * Inside one UtilidadesBd.Ejecutar call it queries DAME_LISTA_CALENDARIOS once with null
 * arguments, then once per calendar with that calendar's ID. N calendars therefore cost N+1
 * routine calls on the same transaction.
 */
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
    /// Calendarios de trabajo
    /// </summary>
    [SwaggerResponseRemoveDefaults]
    public class Plan_CalendariosController : ApiController
    {
        /// <summary>
        /// Obtiene los calendarios de trabajo
        /// </summary>
        /// <param name="p_conexion">Conexión inyectada</param>
        /// <param name="p_peticion">Petición al servicio</param>
        /// <param name="p_usuario">Usuario realizando la transacción, si no se informa se identifica por Windows</param>
        /// <returns>Calendarios de trabajo</returns>
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(Models.Plan_Calendarios.Get_Respuesta[]))]
        [Cacheado]
        public IHttpActionResult Get([ModelBinder] IDbConnection p_conexion, [FromUri] Models.Plan_Calendarios.Get_Peticion p_peticion, [ModelBinder] Models.UsuarioPeticion p_usuario)
        {
            return UtilidadesBd.Ejecutar(p_conexion, (IDbTransaction p_transaccion) =>
            {
                // The ToArray calls run every query, the nested ones included, before the lambda
                // returns. HORAS is split on commas, so "a,b" becomes ["a","b"].
                return ResultadoActionResult.EsOk(this, Bd.Planif_pkg.DAME_LISTA_CALENDARIOS(p_transaccion, null, null).Select(p_registro => new Models.Plan_Calendarios.Get_Respuesta(
                        p_registro.ID,
                        p_registro.DESCRIP,
                        new Models.Plan_Calendarios.Get_Respuesta.Worktime(
                            p_hours: p_registro.HORAS.Split(','),
                            p_days: ((Func<int[]>)(() =>
                            {
                                // DIAS must hold at least seven digit characters; "1111100"
                                // becomes [1,1,1,1,1,0,0]. Characters past the seventh are
                                // ignored. A shorter string makes Substring throw, and a non-digit
                                // makes short.Parse throw FormatException.
                                int[] returnArray = new int[7];
                                string diasString = p_registro.DIAS;

                                int index = 0;
                                // The foreach only supplies seven passes; the writes go through
                                // index, not through the loop variable.
                                foreach (int dia in returnArray)
                                {
                                    returnArray[index] = short.Parse(diasString.Substring(index, 1));
                                    index++;
                                }

                                return returnArray;
                            }))()
                        ),
                        p_other_days: Bd.Planif_pkg.DAME_LISTA_CALENDARIOS(p_transaccion, p_registro.ID, null).Select(p_otro_dia => new Models.Plan_Calendarios.Get_Respuesta.OtherDay(
                            p_otro_dia.DIA,
                            ((Func<object>)(() =>
                            {
                                // A null HORAS yields false instead of an array, so OtherDay.hours
                                // is typed object and a client receives either false or a list of
                                // strings.
                                if (p_otro_dia.HORAS == null)
                                    return false;
                                else
                                    return p_otro_dia.HORAS.Split(',');
                            }))()
                        )
                    ).ToArray()
                )).ToArray());
            });
        }
    }
}
