namespace Dalrazo.Api.Models.Plan_Calendarios
{
    /// <summary>
    /// Petición de servicio
    /// </summary>
    public class Get_Peticion
    {
        /// <summary>
        /// Neither property is required, and the calendar controller does not read either one.
        /// </summary>
        public string EMPGRUPO_COD { get; set; }

        public string EMP_COD { get; set; }
    }
}
