/*
 * Builds delegates at runtime that call a PostgreSQL set-returning function and return its rows
 * typed as an interface. Crear reads the delegate type's Invoke signature and NombreAttribute,
 * then compiles a lambda that boxes the arguments into an object[] and hands them to Ejecutar.
 * Ejecutar takes the first argument as the transaction and binds the rest using their
 * TipoBdAttribute. It then runs SELECT * FROM name(...) and fills instances of a class that
 * CrearClase emits for the row interface. Emitted classes are cached per interface in s_clases and
 * all live in the one dynamic module s_modulo.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace Dalrazo.Api.Bd
{
    /// <summary>
    /// Crea los delegados que ejecutan los procedimientos de base de datos
    /// </summary>
    public static class Funcion
    {
        /// <summary>
        /// Configuración de la llamada
        /// </summary>
        public class Config
        {
        }

        /// <summary>
        /// Run-only dynamic module shared by every emitted row class; each class is named Registro_
        /// plus the interface's simple name, so row interfaces need distinct simple names.
        /// </summary>
        private static readonly ModuleBuilder s_modulo = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Dalrazo.Api.Registros"), AssemblyBuilderAccess.Run).DefineDynamicModule("Dalrazo.Api.Registros");

        /// <summary>
        /// Maps each row interface to its emitted class, so CrearClase runs only on the first query
        /// that returns that interface.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Type> s_clases = new ConcurrentDictionary<Type, Type>();

        /// <summary>
        /// Crea el delegado T, que ejecuta en la conexión el procedimiento de su atributo Nombre y devuelve todas sus filas
        /// </summary>
        public static T Crear<T>(IDbConnection p_conexion, Config p_config)
        {
            MethodInfo v_invocar = typeof(T).GetMethod("Invoke");
            // The delegate type must carry NombreAttribute; without it GetCustomAttribute returns
            // null and reading Nombre throws.
            string v_nombre = typeof(T).GetCustomAttribute<NombreAttribute>().Nombre;
            ParameterInfo[] v_parametros = v_invocar.GetParameters();
            // The return type must be generic, such as IEnumerable<IRow>, and its first type
            // argument is the row interface; an array return type has no generic arguments and
            // fails here.
            Type v_interfaz = v_invocar.ReturnType.GetGenericArguments()[0];
            // The closure captures the connection, so the delegate stays bound to the connection
            // passed to Crear.
            Func<object[], Array> v_ejecutar = p_valores => Ejecutar(p_conexion, v_nombre, v_parametros, v_interfaz, p_valores);
            // One lambda parameter per delegate parameter, with the same type and name, so the
            // compiled lambda matches T exactly.
            ParameterExpression[] v_argumentos = v_parametros.Select(p_parametro => Expression.Parameter(p_parametro.ParameterType, p_parametro.Name)).ToArray();
            // The body boxes every argument into object[], calls v_ejecutar and casts the returned
            // Array to the return type; that cast works because Ejecutar builds an array whose
            // element type is the interface.
            return Expression.Lambda<T>(
                Expression.Convert(
                    Expression.Invoke(Expression.Constant(v_ejecutar), Expression.NewArrayInit(typeof(object), v_argumentos.Select(p_argumento => Expression.Convert(p_argumento, typeof(object))))),
                    v_invocar.ReturnType),
                v_argumentos).Compile();
        }

        private static Array Ejecutar(IDbConnection p_conexion, string p_nombre, ParameterInfo[] p_parametros, Type p_interfaz, object[] p_valores)
        {
            using (IDbCommand v_comando = p_conexion.CreateCommand())
            {
                // Argument 0 is always the transaction; any non-null value that is not an
                // IDbTransaction makes this cast throw.
                v_comando.Transaction = (IDbTransaction)p_valores[0];
                // Skips the transaction parameter, so for parameters (t, a, b) and name f the text
                // is SELECT * FROM f(@a, @b).
                v_comando.CommandText = "SELECT * FROM " + p_nombre + "(" + string.Join(", ", p_parametros.Skip(1).Select(p_parametro => "@" + p_parametro.Name)) + ")";
                for (int i = 1; i < p_parametros.Length; i++)
                {
                    // Each parameter after the first needs a TipoBdAttribute subclass, otherwise
                    // v_tipo is null and the next lines throw; DATE and NUMBER pass size 0.
                    TipoBdAttribute v_tipo = p_parametros[i].GetCustomAttribute<TipoBdAttribute>();
                    IDbDataParameter v_parametro = v_comando.CreateParameter();
                    v_parametro.ParameterName = p_parametros[i].Name;
                    v_parametro.DbType = v_tipo.Tipo;
                    v_parametro.Size = v_tipo.Tamano;
                    // A null argument is sent as DBNull.Value.
                    v_parametro.Value = p_valores[i] ?? DBNull.Value;
                    v_comando.Parameters.Add(v_parametro);
                }

                Type v_clase = s_clases.GetOrAdd(p_interfaz, CrearClase);
                List<object> v_filas = new List<object>();
                using (IDataReader v_lector = v_comando.ExecuteReader())
                {
                    // Matches each result column to a public field by name, ignoring case; a
                    // column with no field gets null and is skipped below, and a field with no
                    // column keeps its default value.
                    FieldInfo[] v_campos = Enumerable.Range(0, v_lector.FieldCount)
                        .Select(i => v_clase.GetField(v_lector.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                        .ToArray();
                    while (v_lector.Read())
                    {
                        object v_fila = Activator.CreateInstance(v_clase);
                        for (int i = 0; i < v_campos.Length; i++)
                        {
                            // ChangeType cannot target Nullable<T>, so a decimal? field converts
                            // to decimal first; SQL NULL leaves the field at its default.
                            if (v_campos[i] != null && !v_lector.IsDBNull(i))
                                v_campos[i].SetValue(v_fila, Convert.ChangeType(v_lector.GetValue(i), Nullable.GetUnderlyingType(v_campos[i].FieldType) ?? v_campos[i].FieldType, CultureInfo.InvariantCulture));
                        }
                        v_filas.Add(v_fila);
                    }
                }

                // Copies the rows into an array typed as the interface; an empty result gives a
                // zero-length array.
                Array v_resultado = Array.CreateInstance(p_interfaz, v_filas.Count);
                for (int i = 0; i < v_filas.Count; i++)
                    v_resultado.SetValue(v_filas[i], i);
                return v_resultado;
            }
        }

        /// <summary>
        /// For each interface property, emits a public field with the same name and type and a
        /// getter that returns it, marked as the explicit implementation of the interface getter;
        /// only getters are emitted, so row interfaces are expected to be get-only.
        /// </summary>
        private static Type CrearClase(Type p_interfaz)
        {
            TypeBuilder v_clase = s_modulo.DefineType("Registro_" + p_interfaz.Name, TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { p_interfaz });
            foreach (PropertyInfo v_propiedad in p_interfaz.GetProperties())
            {
                FieldBuilder v_campo = v_clase.DefineField(v_propiedad.Name, v_propiedad.PropertyType, FieldAttributes.Public);
                // Virtual, Final and NewSlot are what an interface implementation method needs;
                // SpecialName marks it as a property accessor.
                MethodBuilder v_leer = v_clase.DefineMethod(v_propiedad.GetMethod.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName, v_propiedad.PropertyType, Type.EmptyTypes);
                ILGenerator v_il = v_leer.GetILGenerator();
                // Loads this, reads the field and returns it.
                v_il.Emit(OpCodes.Ldarg_0);
                v_il.Emit(OpCodes.Ldfld, v_campo);
                v_il.Emit(OpCodes.Ret);
                v_clase.DefineMethodOverride(v_leer, v_propiedad.GetMethod);
            }
            return v_clase.CreateType();
        }
    }
}
