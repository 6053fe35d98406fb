using System;
using System.Data;

namespace Dalrazo.Api.Bd
{
    /// <summary>
    /// Utilidades de acceso a base de datos
    /// </summary>
    public static class UtilidadesBd
    {
        /// <summary>
        /// Ejecuta una función dentro de una transacción, que se confirma al terminar y se deshace si falla
        /// </summary>
        public static T Ejecutar<T>(IDbConnection p_conexion, Func<IDbTransaction, T> p_funcion)
        {
            if (p_conexion.State == ConnectionState.Closed)
                p_conexion.Open();
            using (IDbTransaction v_transaccion = p_conexion.BeginTransaction())
            {
                T v_resultado = p_funcion(v_transaccion);
                v_transaccion.Commit();
                return v_resultado;
            }
        }
    }
}
