using System;
using System.ComponentModel.DataAnnotations;

namespace Dalrazo.Api.Models.Plan_Graf_Capacidad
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

        /// <summary>
        /// Código de sección
        /// </summary>
        public string GPSECC_COD { get; set; }

        /// <summary>
        /// Código de grupo máquina
        /// </summary>
        public string GPMAQGRUPO_COD { get; set; }

        /// <summary>
        /// Código de máquina
        /// </summary>
        public string GPMAQ_COD { get; set; }

        /// <summary>
        /// Fecha desde
        /// </summary>
        public DateTime? F_DESDE { get; set; }

        /// <summary>
        /// Fecha hasta
        /// </summary>
        public DateTime? F_HASTA { get; set; }

        /// <summary>
        /// Número de semanas
        /// </summary>
        public int? N_SEMANAS { get; set; }
    }
}
