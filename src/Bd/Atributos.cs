using System;
using System.Data;

namespace Dalrazo.Api.Bd
{
    /// <summary>
    /// Nombre del procedimiento de base de datos que ejecuta un delegado
    /// </summary>
    [AttributeUsage(AttributeTargets.Delegate)]
    public class NombreAttribute : Attribute
    {
        /// <summary>
        /// Nombre del procedimiento, con su paquete
        /// </summary>
        public string Nombre { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public NombreAttribute(string p_nombre)
        {
            this.Nombre = p_nombre;
        }
    }

    /// <summary>
    /// Tipo de base de datos de un parámetro
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public abstract class TipoBdAttribute : Attribute
    {
        /// <summary>
        /// Tipo del parámetro
        /// </summary>
        public DbType Tipo { get; }

        /// <summary>
        /// Tamaño del parámetro, 0 si no tiene
        /// </summary>
        public int Tamano { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        protected TipoBdAttribute(DbType p_tipo, int p_tamano)
        {
            this.Tipo = p_tipo;
            this.Tamano = p_tamano;
        }
    }

    /// <summary>
    /// Parámetro VARCHAR2 de longitud dada
    /// </summary>
    public class VARCHAR2Attribute : TipoBdAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VARCHAR2Attribute(int p_longitud) : base(DbType.String, p_longitud)
        {
        }
    }

    /// <summary>
    /// Parámetro DATE
    /// </summary>
    public class DATEAttribute : TipoBdAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DATEAttribute() : base(DbType.Date, 0)
        {
        }
    }

    /// <summary>
    /// Parámetro NUMBER
    /// </summary>
    public class NUMBERAttribute : TipoBdAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NUMBERAttribute() : base(DbType.Decimal, 0)
        {
        }
    }
}
