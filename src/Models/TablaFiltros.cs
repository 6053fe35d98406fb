using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Dalrazo.Api.Models
{
    /// <summary>
    /// Claves de filtro que admite un servicio, con la columna de T que lee cada una
    /// </summary>
    public class TablaFiltros<T> : Dictionary<string, string>
    {
        /// <summary>
        /// Declara la clave de filtro p_clave sobre la columna que lee p_columna
        /// </summary>
        public TablaFiltros<T> Filtrar(string p_clave, Expression<Func<T, object>> p_columna)
        {
            Expression v_cuerpo = p_columna.Body is UnaryExpression v_conversion ? v_conversion.Operand : p_columna.Body;
            this[p_clave] = ((MemberExpression)v_cuerpo).Member.Name;
            return this;
        }
    }
}
