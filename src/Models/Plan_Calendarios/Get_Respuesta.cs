namespace Dalrazo.Api.Models.Plan_Calendarios
{
    /// <summary>
    /// Respuesta del servicio
    /// </summary>
    public class Get_Respuesta
    {

        /// <summary>
        /// Código de calendario
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// Descripción del calendario
        /// </summary>
        public string descrip { get; set; }

        /// <summary>
        /// Inicio o fin de tarde del calendario
        /// </summary>
        public Worktime worktime { get; set; }

        /// <summary>
        /// Otros días de calendario
        /// </summary>
        public OtherDay[] otherDays { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_id">Código de calendario</param>
        /// <param name="p_descrip">Descripción del calendario</param>
        /// <param name="p_worktime">Inicio o fin de tarde del calendario</param>
        /// <param name="p_other_days">Otros días de calendario</param>
        public Get_Respuesta(string p_id, string p_descrip, Worktime p_worktime, OtherDay[] p_other_days)
        {
            // otherDays may be an empty array when a calendar has no special days.
            this.id = p_id;
            this.descrip = p_descrip;
            this.worktime = p_worktime;
            this.otherDays = p_other_days;
        }


        /// <summary>
        /// Inicio o fin de tarde del calendario
        /// </summary>
        public class Worktime
        {
            /// <summary>
            /// Horas
            /// </summary>
            public string[] hours { get; }

            /// <summary>
            /// Día de semana hasta
            /// </summary>
            public int[] days { get; }


            /// <summary>
            /// Constructor
            /// </summary>
            public Worktime(string[] p_hours, int[] p_days)
            {
                // hours holds the comma-separated values of HORAS split into parts, and days has
                // exactly seven entries taken from DIAS.
                this.hours = p_hours;
                this.days = p_days;
            }
        }


        /// <summary>
        /// Otros días de calendario
        /// </summary>
        public class OtherDay
        {
            /// <summary>
            /// Fecha del día
            /// </summary>
            public string date { get; }

            /// <summary>
            /// Horas de trabajo laboral. si se trabaja false
            /// </summary>
            public object hours { get; }


            /// <summary>
            /// Constructor
            /// </summary>
            public OtherDay(string p_date, object p_hours)
            {
                // hours is either the literal false, for a non-working day, or an array of hour
                // strings; it is typed as object so both serialize.
                this.date = p_date;
                this.hours = p_hours;
            }
        }
    }
}
