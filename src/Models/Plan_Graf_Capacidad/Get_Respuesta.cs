namespace Dalrazo.Api.Models.Plan_Graf_Capacidad
{
    /// <summary>
    /// Respuesta del servicio
    /// </summary>
    public class Get_Respuesta
    {
        /// <summary>
        /// Texto de la columna con la semana, diaria, etc
        /// </summary>
        public string col_text { get; set; }

        /// <summary>
        /// Capacidad
        /// </summary>
        public decimal? capacidad { get; set; }

        /// <summary>
        /// Ocupacion
        /// </summary>
        public decimal? ocupacion { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="col_text">Texto de la columna con la semana, diaria, etc</param>
        /// <param name="capacidad">Capacidad</param>
        /// <param name="ocupacion">Ocupacion</param>
        public Get_Respuesta(string col_text, decimal? capacidad, decimal? ocupacion)
        {
            // One chart column: its label plus capacity and load values, either of which may be
            // null.
            this.col_text = col_text;
            this.capacidad = capacidad;
            this.ocupacion = ocupacion;
        }
    }
}
