using System.ComponentModel.DataAnnotations;

namespace Dalrazo.Api.Models.Plan_Gantt
{
    /// <summary>
    /// Petición de servicio
    /// </summary>
    public class Get_Peticion
    {
        /// <summary>
        /// Código de grupo de empresas
        /// </summary>
        [Required(ErrorMessage = "Se debe indicar un grupo de empresas")]
        public string EMPGRUPO_COD { get; set; }

        /// <summary>
        /// Código de la empresa
        /// </summary>
        [Required(ErrorMessage = "Se debe indicar una empresa")]
        public string EMP_COD { get; set; }
    }
}
