using System;

namespace Dalrazo.Api
{
    /// <summary>
    /// Error en un procedimiento de base de datos
    /// </summary>
    public class DalrazoException : Exception
    {
        /// <summary>
        /// Procedimiento en el que se produjo el error
        /// </summary>
        public string Procedimiento { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DalrazoException(string p_mensaje, string p_procedimiento) : base(p_mensaje)
        {
            this.Procedimiento = p_procedimiento;
        }
    }
}
