using System;

namespace Dalrazo.Api.Models.Plan_Gantt
{
    /// <summary>
    /// Respuesta del servicio
    /// </summary>
    public class Get_Respuesta
    {
        /// <summary>
        /// ID
        /// </summary>
        public decimal? id { get; set; }

        /// <summary>
        /// Código de sección
        /// </summary>
        public string gpsecc_cod { get; set; }

        /// <summary>
        /// Código de grupo máquina
        /// </summary>
        public string gpmaqgrupo_cod { get; set; }

        /// <summary>
        /// Código de máquina
        /// </summary>
        public string gpmaq_cod { get; set; }

        /// <summary>
        /// No utilizado
        /// </summary>
        public string text { get; set; }

        /// <summary>
        /// Operaciones de fabricación
        /// </summary>
        public string gpoftip_cod { get; set; }

        /// <summary>
        /// No utilizado
        /// </summary>
        public int? n_orden { get; set; }

        /// <summary>
        /// Número de fase
        /// </summary>
        public int? n_fase { get; set; }

        /// <summary>
        /// Fecha Inicio planificada
        /// </summary>
        public string start_date { get; set; }

        /// <summary>
        /// Fecha Fin planificada
        /// </summary>
        public DateTime? end_date { get; set; }

        /// <summary>
        /// Duración
        /// </summary>
        public decimal? duration { get; set; }

        /// <summary>
        /// Progreso de 0 a 1
        /// </summary>
        public decimal? progress { get; set; }

        /// <summary>
        /// Id del padre
        /// </summary>
        public decimal? parent { get; set; }

        /// <summary>
        /// No utilizado
        /// </summary>
        public string render { get; set; }

        /// <summary>
        /// No utilizado
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Código de operación
        /// </summary>
        public int? gpoperac_cod { get; set; }

        /// <summary>
        /// Descripción de operación
        /// </summary>
        public string gpoper_descrip { get; set; }

        /// <summary>
        /// Copied straight from TIP_VC with no summary of its own.
        /// </summary>
        public string tip_vc { get; set; }

        /// <summary>
        /// Código de cliente
        /// </summary>
        public int? ggclipr_cod { get; set; }

        /// <summary>
        /// Nombre de cliente
        /// </summary>
        public string ggclipr_nombre { get; set; }

        /// <summary>
        /// Código tipo de pedido
        /// </summary>
        public string ggpedtip_cod { get; set; }

        /// <summary>
        /// Número de pedido
        /// </summary>
        public int? n_pedido { get; set; }

        /// <summary>
        /// Número de línea
        /// </summary>
        public int? n_lin { get; set; }

        /// <summary>
        /// Código de calendario de trabajo
        /// </summary>
        public string calendar_id { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="gpsecc_cod">Código de sección</param>
        /// <param name="gpmaqgrupo_cod">Código de grupo máquina</param>
        /// <param name="gpmaq_cod">Código de máquina</param>
        /// <param name="text">No utilizado</param>
        /// <param name="gpoftip_cod">Operaciones de fabricación</param>
        /// <param name="n_orden">No utilizado</param>
        /// <param name="n_fase">Número de fase</param>
        /// <param name="start_date">Fecha Inicio planificada</param>
        /// <param name="end_date">Fecha Fin planificada</param>
        /// <param name="duration">Duración</param>
        /// <param name="progress">Progreso de 0 a 1</param>
        /// <param name="parent">Id del padre</param>
        /// <param name="render">No utilizado</param>
        /// <param name="type">No utilizado</param>
        /// <param name="gpoperac_cod">Código de operación</param>
        /// <param name="gpoper_descrip">Descripción de operación</param>
        /// <param name="ggclipr_cod">Código de cliente</param>
        /// <param name="ggclipr_nombre">Nombre de cliente</param>
        /// <param name="ggpedtip_cod">Código tipo de pedido</param>
        /// <param name="n_pedido">Número de pedido</param>
        /// <param name="n_lin">Número de línea</param>
        /// <param name="calendario">Código de calendario de trabajo</param>
        public Get_Respuesta(decimal? id, string gpsecc_cod, string gpmaqgrupo_cod, string gpmaq_cod, string text, string gpoftip_cod, int? n_orden, int? n_fase, string start_date, DateTime? end_date, decimal? duration, decimal? progress, decimal? parent, string render, string type, int? gpoperac_cod, string gpoper_descrip, string tip_vc, int? ggclipr_cod, string ggclipr_nombre, string ggpedtip_cod, int? n_pedido, int? n_lin, string calendario)
        {
            // Plain copy of the row columns into the JSON response shape; id and parent widen from
            // long to decimal at the call site.
            this.id = id;
            this.gpsecc_cod = gpsecc_cod;
            this.gpmaqgrupo_cod = gpmaqgrupo_cod;
            this.gpmaq_cod = gpmaq_cod;
            // text, n_orden, render and type are documented as unused but are still serialized so
            // the client receives the full row shape.
            this.text = text;
            this.gpoftip_cod = gpoftip_cod;
            this.n_orden = n_orden;
            this.n_fase = n_fase;
            // start_date stays a string, so any date format comes from the database text
            // unchanged.
            this.start_date = start_date;
            this.end_date = end_date;
            this.duration = duration;
            this.progress = progress;
            this.parent = parent;
            this.render = render;
            this.type = type;
            this.gpoperac_cod = gpoperac_cod;
            this.gpoper_descrip = gpoper_descrip;
            this.tip_vc = tip_vc;
            this.ggclipr_cod = ggclipr_cod;
            this.ggclipr_nombre = ggclipr_nombre;
            this.ggpedtip_cod = ggpedtip_cod;
            this.n_pedido = n_pedido;
            this.n_lin = n_lin;
            // The constructor parameter is named calendario but fills calendar_id, which is the
            // property name the client sees.
            this.calendar_id = calendario;
        }
    }
}
