/*
 * Exposes four static wrappers, one per PLANIF_PKG routine. Each takes the connection from the
 * caller's transaction, asks Funcion.Crear for a delegate of the matching nested delegate type,
 * and invokes it with the transaction and the arguments. The result is a sequence of one of the
 * read-only row interfaces declared below. The Nombre attribute on each delegate type carries the
 * same routine name the wrapper puts in its DalrazoException, and the parameter attributes give
 * the database types and sizes. The caller owns the transaction; nothing here opens, commits,
 * rolls back or disposes it.
 */
using System;

namespace Dalrazo.Api.Bd
{
    public static class Planif_pkg
    {
        /// <summary>
        /// Returns rows for a company group and a p_gaart_cod code. _p_config is passed to
        /// Funcion.Crear unchanged and may be left null, as in the other three wrappers.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IDAME_ESCENARIOS> DAME_ESCENARIOS(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_gaart_cod, Funcion.Config _p_config = null)
        {
            // A null p_transaccion throws NullReferenceException on this line. That happens
            // outside both try blocks, so the failure reaches the caller unwrapped rather than as
            // DalrazoException; the same holds in every wrapper.
            System.Data.IDbConnection conexion = p_transaccion.Connection;
            __DAME_ESCENARIOS_VV p_delegado;
            try
            {
                // Building the delegate and invoking it are wrapped separately, but both rethrow
                // as DalrazoException tagged with the procedure name; only the message survives,
                // not the inner exception.
                p_delegado = Funcion.Crear<__DAME_ESCENARIOS_VV>(conexion, _p_config);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_ESCENARIOS");
            }

            try
            {
                // Only the call itself is guarded. The caller enumerates the returned sequence
                // after this method has returned, so any exception raised during that enumeration
                // escapes unwrapped.
                return p_delegado(p_transaccion, p_empgrupo_cod, p_gaart_cod);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_ESCENARIOS");
            }
        }

        /// <summary>
        /// The calendar controller calls this twice over: once with both arguments null to list the
        /// calendars, then once per calendar with that calendar's ID as p_gpcalentip_cod to fetch
        /// its extra days.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IDAME_LISTA_CALENDARIOS> DAME_LISTA_CALENDARIOS(System.Data.IDbTransaction p_transaccion, string p_gpcalentip_cod, string p_opciones, Funcion.Config _p_config = null)
        {
            System.Data.IDbConnection conexion = p_transaccion.Connection;
            __DAME_LISTA_CALENDARIOS_VV p_delegado;
            try
            {
                p_delegado = Funcion.Crear<__DAME_LISTA_CALENDARIOS_VV>(conexion, _p_config);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_CALENDARIOS");
            }

            try
            {
                return p_delegado(p_transaccion, p_gpcalentip_cod, p_opciones);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_CALENDARIOS");
            }
        }

        /// <summary>
        /// The nullable dates and week count are forwarded as given, so a missing filter reaches
        /// the routine as null. The capacity controller passes an int? week count, which converts
        /// implicitly to decimal?.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IDAME_LISTA_CAPACIDAD> DAME_LISTA_CAPACIDAD(System.Data.IDbTransaction p_transaccion, string pi_empgrupo_cod, string pi_emp_cod, string pi_gpsecc_cod, string pi_gpmaqgrupo_cod, string pi_gpmaq_cod, System.DateTime? pi_f_desde, System.DateTime? pi_f_hasta, decimal? pi_n_semanas, Funcion.Config _p_config = null)
        {
            System.Data.IDbConnection conexion = p_transaccion.Connection;
            __DAME_LISTA_CAPACIDAD_VVVVVDDN p_delegado;
            try
            {
                p_delegado = Funcion.Crear<__DAME_LISTA_CAPACIDAD_VVVVVDDN>(conexion, _p_config);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_CAPACIDAD");
            }

            try
            {
                return p_delegado(p_transaccion, pi_empgrupo_cod, pi_emp_cod, pi_gpsecc_cod, pi_gpmaqgrupo_cod, pi_gpmaq_cod, pi_f_desde, pi_f_hasta, pi_n_semanas);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_CAPACIDAD");
            }
        }

        /// <summary>
        /// p_recalcular and p_opciones are forwarded unchanged; the delegate declares both as
        /// VARCHAR2 of 4000.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IDAME_LISTA_GAANT> DAME_LISTA_GAANT(System.Data.IDbTransaction p_transaccion, string p_empgrupo_cod, string p_emp_cod, string p_recalcular, string p_opciones, Funcion.Config _p_config = null)
        {
            System.Data.IDbConnection conexion = p_transaccion.Connection;
            __DAME_LISTA_GAANT_VVVV p_delegado;
            try
            {
                p_delegado = Funcion.Crear<__DAME_LISTA_GAANT_VVVV>(conexion, _p_config);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_GAANT");
            }

            try
            {
                return p_delegado(p_transaccion, p_empgrupo_cod, p_emp_cod, p_recalcular, p_opciones);
            }
            catch (Exception e)
            {
                throw new DalrazoException(e.Message, "PLANIF_PKG.DAME_LISTA_GAANT");
            }
        }

        public interface IDAME_ESCENARIOS
        {
            string EMPGRUPO_COD { get; }
            string EMP_COD { get; }
            string COD { get; }
            string NOMBRE { get; }
            string HIST_SN { get; }
        }

        /// <summary>
        /// The calendar controller splits HORAS on commas and parses the first seven characters of
        /// DIAS as digits. On the per-calendar extra-day rows it reads DIA and a HORAS that may be
        /// null.
        /// </summary>
        public interface IDAME_LISTA_CALENDARIOS
        {
            string ID { get; }
            string DESCRIP { get; }
            string H_INI_MAN { get; }
            string H_FIN_MAN { get; }
            string H_INI_TAR { get; }
            string H_FIN_TAR { get; }
            string HORAS { get; }
            string DIAS { get; }
            string DIA { get; }
        }

        public interface IDAME_LISTA_CAPACIDAD
        {
            string COL_TEXT { get; }
            decimal? CAPACIDAD { get; }
            decimal? OCUPACION { get; }
        }

        /// <summary>
        /// ID and PARENT are long? here, while the Plan_Gantt response model holds them as
        /// decimal?. START_DATE is a string but END_DATE is a DateTime?.
        /// </summary>
        public interface IDAME_LISTA_GAANT
        {
            long? ID { get; }
            string GPSECC_COD { get; }
            string GPMAQGRUPO_COD { get; }
            string GPMAQ_COD { get; }
            string RECURSO_DESCRIP { get; }
            string GPOFTIP_COD { get; }
            int? N_ORDEN { get; }
            int? N_FASE { get; }
            string START_DATE { get; }
            System.DateTime? END_DATE { get; }
            decimal? DURATION { get; }
            decimal? PROGRESS { get; }
            long? PARENT { get; }
            string RENDER { get; }
            string TIPO { get; }
            int? GPOPERAC_COD { get; }
            string GPOPER_DESCRIP { get; }
            string TIP_VC { get; }
            int? GGCLIPR_COD { get; }
            string GGCLIPR_NOMBRE { get; }
            string GGPEDTIP_COD { get; }
            int? N_PEDIDO { get; }
            int? N_LIN { get; }
            string CALENDARIO { get; }
        }

        /// <summary>
        /// Each delegate name ends in one letter per parameter after the transaction, and the
        /// letters line up with the attributes: V with VARCHAR2, D with DATE and N with NUMBER, as
        /// in VVVVVDDN below.
        /// </summary>
        [Nombre("PLANIF_PKG.DAME_ESCENARIOS")]
        public delegate System.Collections.Generic.IEnumerable<IDAME_ESCENARIOS> __DAME_ESCENARIOS_VV(System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(20)] string p_gaart_cod);

        [Nombre("PLANIF_PKG.DAME_LISTA_CALENDARIOS")]
        public delegate System.Collections.Generic.IEnumerable<IDAME_LISTA_CALENDARIOS> __DAME_LISTA_CALENDARIOS_VV(System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] string p_gpcalentip_cod, [VARCHAR2(4000)] string p_opciones);

        [Nombre("PLANIF_PKG.DAME_LISTA_CAPACIDAD")]
        public delegate System.Collections.Generic.IEnumerable<IDAME_LISTA_CAPACIDAD> __DAME_LISTA_CAPACIDAD_VVVVVDDN(System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] string pi_empgrupo_cod, [VARCHAR2(4)] string pi_emp_cod, [VARCHAR2(4)] string pi_gpsecc_cod, [VARCHAR2(4)] string pi_gpmaqgrupo_cod, [VARCHAR2(4)] string pi_gpmaq_cod, [DATE()] System.DateTime? pi_f_desde, [DATE()] System.DateTime? pi_f_hasta, [NUMBER()] decimal? pi_n_semanas);

        [Nombre("PLANIF_PKG.DAME_LISTA_GAANT")]
        public delegate System.Collections.Generic.IEnumerable<IDAME_LISTA_GAANT> __DAME_LISTA_GAANT_VVVV(System.Data.IDbTransaction p_transaccion, [VARCHAR2(4)] string p_empgrupo_cod, [VARCHAR2(4)] string p_emp_cod, [VARCHAR2(4000)] string p_recalcular, [VARCHAR2(4000)] string p_opciones);
    }
}
