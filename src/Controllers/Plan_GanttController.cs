/*
 * Serves an HTTP GET that lists Gantt planning rows for a company group and company, and declares
 * filter keys for those rows. Get serializes the bound options to JSON and runs DAME_LISTA_GAANT
 * inside a transaction opened from the bound connection. It then copies each returned record field
 * by field into a Get_Respuesta and returns the array as an OK result. GetConfig is a separate
 * static table that pairs lowercase names with properties of the same record type.
 */
using Dalrazo.Api.Models;
using System.Data;
using System.Linq;
using System.Net;
using System.Web.Http;
using System.Web.Http.ModelBinding;
using Dalrazo.Api.Models.Plan_Gantt;
using Swashbuckle.Swagger.Annotations;
using Newtonsoft.Json;
using Dalrazo.Api.Bd;

namespace Dalrazo.Api.Controllers
{
    /// <summary>
    /// Removes Swashbuckle's default response documentation, so the spec shows only the declared OK
    /// response with Get_Respuesta[].
    /// </summary>
    [SwaggerResponseRemoveDefaults]
    public class Plan_GanttController : ApiController
    {
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK, Type = typeof(Get_Respuesta[]))]
        [Cacheado]
        public IHttpActionResult Get([ModelBinder] IDbConnection p_conexion, [FromUri] Get_Peticion p_peticion, [ModelBinder]UsuarioPeticion p_usuario, [ModelBinder] Opciones p_opciones)
        {
            // The options reach the database call as one JSON string, not as separate parameters.
            // The third and sixth arguments of that call are passed as null.
            var v_opciones = JsonConvert.SerializeObject(p_opciones);
            // ToArray runs inside the callback, so all rows are read while the transaction given
            // to the lambda is still in use. Get_Respuesta takes its arguments by position, so
            // their order must match its constructor.
            return UtilidadesBd.Ejecutar( p_conexion, p_transaccion =>
                ResultadoActionResult.EsOk( this, Planif_pkg.DAME_LISTA_GAANT( p_transaccion, p_peticion.EMPGRUPO_COD, p_peticion.EMP_COD, null, v_opciones, null).Select(p_registro => new Get_Respuesta(
                p_registro.ID,
                p_registro.GPSECC_COD,
                p_registro.GPMAQGRUPO_COD,
                p_registro.GPMAQ_COD,
                p_registro.RECURSO_DESCRIP,
                p_registro.GPOFTIP_COD,
                p_registro.N_ORDEN,
                p_registro.N_FASE,
                p_registro.START_DATE,
                p_registro.END_DATE,
                p_registro.DURATION,
                p_registro.PROGRESS,
                p_registro.PARENT,
                p_registro.RENDER,
                p_registro.TIPO,
                p_registro.GPOPERAC_COD,
                p_registro.GPOPER_DESCRIP,
                p_registro.TIP_VC,
                p_registro.GGCLIPR_COD,
                p_registro.GGCLIPR_NOMBRE,
                p_registro.GGPEDTIP_COD,
                p_registro.N_PEDIDO,
                p_registro.N_LIN,
                p_registro.CALENDARIO
                )).ToArray()));
        }
        public static TablaFiltros<Planif_pkg.IDAME_LISTA_GAANT> GetConfig()
        {
            // Most keys are the lowercase column name, but "text" maps to RECURSO_DESCRIP and
            // "type" maps to TIPO.
            return Opciones.Para<Planif_pkg.IDAME_LISTA_GAANT>()
                .Filtrar("id", row => row.ID ) 
                .Filtrar("gpsecc_cod", row => row.GPSECC_COD ) 
                .Filtrar("gpmaqgrupo_cod", row => row.GPMAQGRUPO_COD ) 
                .Filtrar("gpmaq_cod", row => row.GPMAQ_COD ) 
                .Filtrar("text", row => row.RECURSO_DESCRIP ) 
                .Filtrar("gpoftip_cod", row => row.GPOFTIP_COD ) 
                .Filtrar("n_orden", row => row.N_ORDEN ) 
                .Filtrar("n_fase", row => row.N_FASE ) 
                .Filtrar("start_date", row => row.START_DATE ) 
                .Filtrar("end_date", row => row.END_DATE ) 
                .Filtrar("duration", row => row.DURATION ) 
                .Filtrar("progress", row => row.PROGRESS ) 
                .Filtrar("parent", row => row.PARENT ) 
                .Filtrar("render", row => row.RENDER ) 
                .Filtrar("type", row => row.TIPO ) 
                .Filtrar("gpoperac_cod", row => row.GPOPERAC_COD ) 
                .Filtrar("gpoper_descrip", row => row.GPOPER_DESCRIP ) 
                .Filtrar("tip_vc", row => row.TIP_VC ) 
                .Filtrar("ggclipr_cod", row => row.GGCLIPR_COD ) 
                .Filtrar("ggclipr_nombre", row => row.GGCLIPR_NOMBRE ) 
                .Filtrar("ggpedtip_cod", row => row.GGPEDTIP_COD ) 
                .Filtrar("n_pedido", row => row.N_PEDIDO ) 
                .Filtrar("n_lin", row => row.N_LIN ) 
                .Filtrar("calendario", row => row.CALENDARIO ) 
                ;
        }

    }
}
