/*
 * Integration tests against the database named by the Dalrazo connection string, through the Web
 * API pipeline served in memory and through direct Planif_pkg calls. Most tests first reset and
 * seed rows under their own group code with Sql, Empresa and Operacion, then either request a URI
 * with Get and check the JSON or call delegates inside UtilidadesBd.Ejecutar. The client is static
 * and MemoryCache.Default is per process, so cached responses outlive a single test; distinct
 * group codes give each test different URIs.
 */
using Dalrazo.Api.Bd;
using Newtonsoft.Json.Linq;
using Npgsql;
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Xunit;

namespace Dalrazo.Api.Tests
{
    public class PruebasApi
    {
        /// <summary>
        /// One in-memory server for all tests, configured by the same Register as the application,
        /// so routes, binders and filters match; no network is used.
        /// </summary>
        private static readonly HttpClient s_cliente = Cliente();

        private static HttpClient Cliente()
        {
            HttpConfiguration v_config = new HttpConfiguration();
            WebApiConfig.Register(v_config);
            return new HttpClient(new HttpServer(v_config)) { BaseAddress = new Uri("http://localhost/") };
        }

        private static NpgsqlConnection Conexion()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["Dalrazo"].ConnectionString);
        }

        private static void Sql(string p_sql, params object[] p_valores)
        {
            using (NpgsqlConnection v_conexion = Conexion())
            using (NpgsqlCommand v_comando = new NpgsqlCommand(p_sql, v_conexion))
            {
                v_conexion.Open();
                for (int i = 0; i < p_valores.Length; i++)
                    v_comando.Parameters.AddWithValue("p" + i, p_valores[i] ?? DBNull.Value);
                v_comando.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Asserts the status code with the body as the failure message, then parses the body as
        /// JSON.
        /// </summary>
        private static JToken Get(string p_uri, HttpStatusCode p_estado = HttpStatusCode.OK)
        {
            HttpResponseMessage v_respuesta = s_cliente.GetAsync(p_uri).Result;
            string v_cuerpo = v_respuesta.Content.ReadAsStringAsync().Result;
            Assert.True(v_respuesta.StatusCode == p_estado, v_cuerpo);
            return JToken.Parse(v_cuerpo);
        }

        /// <summary>
        /// Deletes the group's operations, machines, calendar days and calendar, then recreates the
        /// calendar and two machines M1 (Torno 1) and M2 (Torno 2) of company E1; the group code
        /// also serves as calendar id, so reruns start from the same rows.
        /// </summary>
        private static void Empresa(string p_grupo)
        {
            Sql("DELETE FROM planif_pkg.operaciones WHERE empgrupo_cod = @p0", p_grupo);
            Sql("DELETE FROM planif_pkg.maquinas WHERE empgrupo_cod = @p0", p_grupo);
            Sql("DELETE FROM planif_pkg.calendario_dias WHERE calendario_id = @p0", p_grupo);
            Sql("DELETE FROM planif_pkg.calendarios WHERE id = @p0", p_grupo);
            Sql("INSERT INTO planif_pkg.calendarios VALUES (@p0, 'Partido', '08:00', '13:00', '15:00', '19:00', '0111110')", p_grupo);
            Sql("INSERT INTO planif_pkg.maquinas VALUES (@p0, 'E1', 'M1', 'S1', 'MG1', 'Torno 1', @p0), (@p0, 'E1', 'M2', 'S2', 'MG2', 'Torno 2', @p0)", p_grupo);
        }

        /// <summary>
        /// end_date is start plus p_horas, so 2.5 hours from 08:00 ends at 10:30.
        /// </summary>
        private static void Operacion(string p_grupo, long p_id, string p_maquina, DateTime p_inicio, double p_horas)
        {
            Sql("INSERT INTO planif_pkg.operaciones (id, empgrupo_cod, emp_cod, gpmaq_cod, start_date, end_date) VALUES (@p0, @p1, 'E1', @p2, @p3, @p4)",
                p_id, p_grupo, p_maquina, p_inicio, p_inicio.AddHours(p_horas));
        }

        [Fact]
        public void Calendarios_con_sus_horas_dias_y_dias_especiales()
        {
            Empresa("CAL");
            // The first special day has one shift and the second none, which the test expects back
            // as hours false.
            Sql("INSERT INTO planif_pkg.calendario_dias VALUES ('CAL', '2026-12-24', '08:00', '14:00', NULL, NULL), ('CAL', '2026-12-25', NULL, NULL, NULL, NULL)");

            JToken v_calendario = Get("api/Plan_Calendarios?EMPGRUPO_COD=CAL").Single(p_calendario => (string)p_calendario["id"] == "CAL");

            Assert.Equal("Partido", v_calendario["descrip"]);
            Assert.Equal(new[] { "08:00-13:00", "15:00-19:00" }, v_calendario["worktime"]["hours"].ToObject<string[]>());
            Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 0 }, v_calendario["worktime"]["days"].ToObject<int[]>());
            Assert.Equal(JToken.Parse("[{'date':'2026-12-24','hours':['08:00-14:00']},{'date':'2026-12-25','hours':false}]"), v_calendario["otherDays"], JToken.EqualityComparer);
        }

        [Fact]
        public void Gantt_de_la_empresa_y_filtrado_por_clave()
        {
            Empresa("GAN");
            // 9001 goes on M2 (Torno 2) and 9002 on M1 (Torno 1).
            Operacion("GAN", 9001, "M2", new DateTime(2026, 1, 7, 6, 0, 0), 6);
            Operacion("GAN", 9002, "M1", new DateTime(2026, 1, 5, 8, 0, 0), 2.5);

            JToken v_filas = Get("api/Plan_Gantt?EMPGRUPO_COD=GAN&EMP_COD=E1");
            // The expected order is 9001 then 9002; 9002's row carries the name of M1, its start
            // in day-month-year format, its 2.5 hours and the group as calendar.
            Assert.Equal(new[] { 9001m, 9002m }, v_filas.Select(p_fila => (decimal)p_fila["id"]));
            Assert.Equal("Torno 1", v_filas[1]["text"]);
            Assert.Equal("05-01-2026 08:00", v_filas[1]["start_date"]);
            Assert.Equal(2.5m, (decimal)v_filas[1]["duration"]);
            Assert.Equal("GAN", v_filas[1]["calendar_id"]);

            // Filtering by text Torno 2 leaves only 9001, the operation on M2.
            v_filas = Get("api/Plan_Gantt?EMPGRUPO_COD=GAN&EMP_COD=E1&text=Torno%202");
            Assert.Equal(9001m, (decimal)v_filas.Single()["id"]);
        }

        [Fact]
        public void Peticion_sin_empresa_responde_400_con_el_mensaje()
        {
            // An empty EMP_COD is expected to fail validation, so ValidarModeloAttribute answers
            // 400 with the ModelState.
            JToken v_error = Get("api/Plan_Gantt?EMPGRUPO_COD=GAN&EMP_COD=", HttpStatusCode.BadRequest);

            Assert.Equal("Se debe indicar una empresa", v_error["ModelState"]["EMP_COD"][0]);
        }

        [Fact]
        public void Capacidad_y_ocupacion_por_semana_de_las_maquinas_filtradas()
        {
            Empresa("CAP");
            Sql("INSERT INTO planif_pkg.calendario_dias VALUES ('CAP', '2026-01-06', NULL, NULL, NULL, NULL)");
            Operacion("CAP", 9101, "M1", new DateTime(2026, 1, 5, 8, 0, 0), 2.5);
            Operacion("CAP", 9102, "M2", new DateTime(2026, 1, 7, 8, 0, 0), 4);

            // Asks for two weeks from 2026-01-07 for section S1; 2026-01-06 is seeded with no
            // hours, and only 9101 runs on M1, the machine in S1.
            JToken v_semanas = Get("api/Plan_Graf_Capacidad?EMPGRUPO_COD=CAP&EMP_COD=E1&GPSECC_COD=S1&F_DESDE=2026-01-07&N_SEMANAS=2");

            Assert.Equal(new[] { "2026-02", "2026-03" }, v_semanas.Select(p_semana => (string)p_semana["col_text"]));
            Assert.Equal(new[] { 36m, 45m }, v_semanas.Select(p_semana => (decimal)p_semana["capacidad"]));
            Assert.Equal(new[] { 2.5m, 0m }, v_semanas.Select(p_semana => (decimal)p_semana["ocupacion"]));
        }

        [Fact]
        public void Escenarios_del_grupo_y_del_articulo()
        {
            Sql("DELETE FROM planif_pkg.escenarios WHERE empgrupo_cod = 'ESC'");
            Sql("INSERT INTO planif_pkg.escenarios VALUES ('ESC', 'E1', 'BASE', 'Base', 'N', NULL), ('ESC', 'E1', 'A1', 'Artículo', 'S', 'ART1')");

            using (NpgsqlConnection v_conexion = Conexion())
            {
                // Ejecutar opens the connection only when it is closed, so the second call reuses
                // the connection the first one opened.
                string[] v_todos = UtilidadesBd.Ejecutar(v_conexion, p_transaccion => Planif_pkg.DAME_ESCENARIOS(p_transaccion, "ESC", null).Select(p_escenario => p_escenario.COD).ToArray());
                Planif_pkg.IDAME_ESCENARIOS v_del_articulo = UtilidadesBd.Ejecutar(v_conexion, p_transaccion => Planif_pkg.DAME_ESCENARIOS(p_transaccion, "ESC", "ART1").Single());

                // A null article returns both scenarios; ART1 returns only the row seeded with
                // that article.
                Assert.Equal(new[] { "A1", "BASE" }, v_todos);
                Assert.Equal("Artículo", v_del_articulo.NOMBRE);
                Assert.Equal("S", v_del_articulo.HIST_SN);
            }
        }

        [Fact]
        public void Misma_uri_devuelve_la_respuesta_guardada()
        {
            Empresa("CAC");
            Operacion("CAC", 9201, "M1", new DateTime(2026, 1, 5, 8, 0, 0), 1);
            // This first request stores the response under its absolute URI.
            JToken v_primera = Get("api/Plan_Gantt?EMPGRUPO_COD=CAC&EMP_COD=E1");

            Operacion("CAC", 9202, "M1", new DateTime(2026, 1, 6, 8, 0, 0), 1);

            // The same URI within 60 seconds is expected to return the stored body without 9202;
            // the third URI differs by its query, so it is a new key and sees both M1 operations.
            Assert.Equal(v_primera, Get("api/Plan_Gantt?EMPGRUPO_COD=CAC&EMP_COD=E1"), JToken.EqualityComparer);
            Assert.Equal(2, Get("api/Plan_Gantt?EMPGRUPO_COD=CAC&EMP_COD=E1&text=Torno%201").Count());
        }

        [Fact]
        public void Error_de_base_de_datos_sale_como_DalrazoException_con_el_procedimiento()
        {
            using (NpgsqlConnection v_conexion = Conexion())
            {
                // A value that is not JSON is expected to make the call fail with a
                // DalrazoException that names the procedure.
                DalrazoException v_error = Assert.Throws<DalrazoException>(() => UtilidadesBd.Ejecutar(v_conexion, p_transaccion => Planif_pkg.DAME_LISTA_GAANT(p_transaccion, "GAN", "E1", null, "no es JSON")));

                Assert.Equal("PLANIF_PKG.DAME_LISTA_GAANT", v_error.Procedimiento);
            }
        }
    }
}
