-- Stand-in for the Oracle database package PLANIF_PKG, which can't be had here: the same four
-- functions on PostgreSQL, computed from the few tables they read. Loading it twice is harmless.
CREATE SCHEMA IF NOT EXISTS planif_pkg;

CREATE TABLE IF NOT EXISTS planif_pkg.escenarios (
    empgrupo_cod varchar(4) NOT NULL,
    emp_cod varchar(4) NOT NULL,
    cod varchar(4) NOT NULL,
    nombre varchar(100),
    hist_sn varchar(1),
    gaart_cod varchar(20),
    PRIMARY KEY (empgrupo_cod, emp_cod, cod)
);

-- dias: seven 0/1 digits, Sunday first
CREATE TABLE IF NOT EXISTS planif_pkg.calendarios (
    id varchar(4) PRIMARY KEY,
    descrip varchar(100),
    h_ini_man time,
    h_fin_man time,
    h_ini_tar time,
    h_fin_tar time,
    dias varchar(7) NOT NULL
);

-- A special day replaces the hours of its weekday; no morning hours means a day off.
CREATE TABLE IF NOT EXISTS planif_pkg.calendario_dias (
    calendario_id varchar(4) NOT NULL REFERENCES planif_pkg.calendarios,
    dia date NOT NULL,
    h_ini_man time,
    h_fin_man time,
    h_ini_tar time,
    h_fin_tar time,
    PRIMARY KEY (calendario_id, dia)
);

CREATE TABLE IF NOT EXISTS planif_pkg.maquinas (
    empgrupo_cod varchar(4) NOT NULL,
    emp_cod varchar(4) NOT NULL,
    gpmaq_cod varchar(4) NOT NULL,
    gpsecc_cod varchar(4),
    gpmaqgrupo_cod varchar(4),
    descrip varchar(100),
    calendario_id varchar(4) REFERENCES planif_pkg.calendarios,
    PRIMARY KEY (empgrupo_cod, emp_cod, gpmaq_cod)
);

CREATE TABLE IF NOT EXISTS planif_pkg.operaciones (
    id bigint PRIMARY KEY,
    empgrupo_cod varchar(4) NOT NULL,
    emp_cod varchar(4) NOT NULL,
    gpmaq_cod varchar(4) NOT NULL,
    gpoftip_cod varchar(4),
    n_orden integer,
    n_fase integer,
    start_date timestamp NOT NULL,
    end_date timestamp NOT NULL,
    progress numeric,
    parent bigint,
    render varchar(20),
    tipo varchar(20),
    gpoperac_cod integer,
    gpoper_descrip varchar(100),
    tip_vc varchar(1),
    ggclipr_cod integer,
    ggclipr_nombre varchar(100),
    ggpedtip_cod varchar(4),
    n_pedido integer,
    n_lin integer,
    FOREIGN KEY (empgrupo_cod, emp_cod, gpmaq_cod) REFERENCES planif_pkg.maquinas
);

-- 'ini-fin' of the morning, then ',ini-fin' of the afternoon when it has one; null without morning
CREATE OR REPLACE FUNCTION planif_pkg.horas(p_ini_man time, p_fin_man time, p_ini_tar time, p_fin_tar time)
RETURNS varchar LANGUAGE sql IMMUTABLE AS $$
    SELECT to_char(p_ini_man, 'HH24:MI') || '-' || to_char(p_fin_man, 'HH24:MI')
        || coalesce(',' || to_char(p_ini_tar, 'HH24:MI') || '-' || to_char(p_fin_tar, 'HH24:MI'), '')
$$;

-- Working hours of one day of a calendar: its special day when it has one, else its weekday
CREATE OR REPLACE FUNCTION planif_pkg.horas_dia(p_calendario_id varchar, p_dia date)
RETURNS numeric LANGUAGE sql STABLE AS $$
    SELECT coalesce(
        (SELECT coalesce(extract(epoch FROM e.h_fin_man - e.h_ini_man), 0) + coalesce(extract(epoch FROM e.h_fin_tar - e.h_ini_tar), 0)
         FROM planif_pkg.calendario_dias e WHERE e.calendario_id = p_calendario_id AND e.dia = p_dia),
        (SELECT coalesce(extract(epoch FROM c.h_fin_man - c.h_ini_man), 0) + coalesce(extract(epoch FROM c.h_fin_tar - c.h_ini_tar), 0)
         FROM planif_pkg.calendarios c WHERE c.id = p_calendario_id AND substr(c.dias, extract(dow FROM p_dia)::integer + 1, 1) = '1'),
        0) / 3600
$$;

CREATE OR REPLACE FUNCTION planif_pkg.dame_escenarios(p_empgrupo_cod varchar, p_gaart_cod varchar)
RETURNS TABLE(empgrupo_cod varchar, emp_cod varchar, cod varchar, nombre varchar, hist_sn varchar) LANGUAGE sql STABLE AS $$
    SELECT e.empgrupo_cod, e.emp_cod, e.cod, e.nombre, e.hist_sn
    FROM planif_pkg.escenarios e
    WHERE e.empgrupo_cod = p_empgrupo_cod AND (p_gaart_cod IS NULL OR e.gaart_cod = p_gaart_cod)
    ORDER BY e.emp_cod, e.cod
$$;

-- Without a calendar ID, one row per calendar with its own hours; with one, a row per special day of it
CREATE OR REPLACE FUNCTION planif_pkg.dame_lista_calendarios(p_gpcalentip_cod varchar, p_opciones varchar)
RETURNS TABLE(id varchar, descrip varchar, h_ini_man varchar, h_fin_man varchar, h_ini_tar varchar, h_fin_tar varchar, horas varchar, dias varchar, dia varchar) LANGUAGE sql STABLE AS $$
    SELECT c.id, c.descrip, to_char(h.h_ini_man, 'HH24:MI')::varchar, to_char(h.h_fin_man, 'HH24:MI')::varchar,
           to_char(h.h_ini_tar, 'HH24:MI')::varchar, to_char(h.h_fin_tar, 'HH24:MI')::varchar,
           planif_pkg.horas(h.h_ini_man, h.h_fin_man, h.h_ini_tar, h.h_fin_tar), c.dias, to_char(h.dia, 'YYYY-MM-DD')::varchar
    FROM planif_pkg.calendarios c
    JOIN (SELECT k.id AS calendario_id, NULL::date AS dia, k.h_ini_man, k.h_fin_man, k.h_ini_tar, k.h_fin_tar
          FROM planif_pkg.calendarios k WHERE p_gpcalentip_cod IS NULL
          UNION ALL
          SELECT e.calendario_id, e.dia, e.h_ini_man, e.h_fin_man, e.h_ini_tar, e.h_fin_tar
          FROM planif_pkg.calendario_dias e WHERE e.calendario_id = p_gpcalentip_cod) h ON h.calendario_id = c.id
    ORDER BY c.id, h.dia
$$;

-- Weeks from the week of F_DESDE (today when null) to F_HASTA, or N_SEMANAS weeks (one when both are null)
CREATE OR REPLACE FUNCTION planif_pkg.dame_lista_capacidad(pi_empgrupo_cod varchar, pi_emp_cod varchar, pi_gpsecc_cod varchar, pi_gpmaqgrupo_cod varchar, pi_gpmaq_cod varchar, pi_f_desde date, pi_f_hasta date, pi_n_semanas numeric)
RETURNS TABLE(col_text varchar, capacidad numeric, ocupacion numeric) LANGUAGE sql STABLE AS $$
    WITH desde AS (
        SELECT date_trunc('week', coalesce(pi_f_desde, current_date))::date AS lunes
    ), semanas AS (
        SELECT s::date AS lunes
        FROM desde d, generate_series(d.lunes, coalesce(date_trunc('week', pi_f_hasta), d.lunes + (coalesce(pi_n_semanas, 1) - 1) * interval '1 week'), interval '1 week') s
    ), maquinas AS (
        SELECT m.* FROM planif_pkg.maquinas m
        WHERE m.empgrupo_cod = pi_empgrupo_cod AND m.emp_cod = pi_emp_cod
          AND (pi_gpsecc_cod IS NULL OR m.gpsecc_cod = pi_gpsecc_cod)
          AND (pi_gpmaqgrupo_cod IS NULL OR m.gpmaqgrupo_cod = pi_gpmaqgrupo_cod)
          AND (pi_gpmaq_cod IS NULL OR m.gpmaq_cod = pi_gpmaq_cod)
    )
    SELECT to_char(s.lunes, 'IYYY-IW')::varchar,
           (SELECT round(coalesce(sum(planif_pkg.horas_dia(m.calendario_id, s.lunes + d)), 0), 2)
            FROM maquinas m, generate_series(0, 6) d),
           (SELECT round(coalesce(sum(extract(epoch FROM o.end_date - o.start_date) / 3600), 0), 2)
            FROM planif_pkg.operaciones o JOIN maquinas m ON m.gpmaq_cod = o.gpmaq_cod
            WHERE o.empgrupo_cod = pi_empgrupo_cod AND o.emp_cod = pi_emp_cod
              AND o.start_date >= s.lunes AND o.start_date < s.lunes + 7)
    FROM semanas s
    ORDER BY s.lunes
$$;

-- The company's planned operations, narrowed by each FILTROS entry of p_opciones (column -> value, as text)
CREATE OR REPLACE FUNCTION planif_pkg.dame_lista_gaant(p_empgrupo_cod varchar, p_emp_cod varchar, p_recalcular varchar, p_opciones varchar)
RETURNS TABLE(id bigint, gpsecc_cod varchar, gpmaqgrupo_cod varchar, gpmaq_cod varchar, recurso_descrip varchar, gpoftip_cod varchar, n_orden integer, n_fase integer, start_date varchar, end_date timestamp, duration numeric, progress numeric, parent bigint, render varchar, tipo varchar, gpoperac_cod integer, gpoper_descrip varchar, tip_vc varchar, ggclipr_cod integer, ggclipr_nombre varchar, ggpedtip_cod varchar, n_pedido integer, n_lin integer, calendario varchar) LANGUAGE sql STABLE AS $$
    SELECT g.* FROM (
        SELECT o.id, m.gpsecc_cod, m.gpmaqgrupo_cod, m.gpmaq_cod, m.descrip AS recurso_descrip, o.gpoftip_cod, o.n_orden, o.n_fase,
               to_char(o.start_date, 'DD-MM-YYYY HH24:MI')::varchar AS start_date, o.end_date,
               round(extract(epoch FROM o.end_date - o.start_date) / 3600, 2) AS duration, o.progress, o.parent, o.render, o.tipo,
               o.gpoperac_cod, o.gpoper_descrip, o.tip_vc, o.ggclipr_cod, o.ggclipr_nombre, o.ggpedtip_cod, o.n_pedido, o.n_lin,
               m.calendario_id AS calendario
        FROM planif_pkg.operaciones o
        JOIN planif_pkg.maquinas m ON (m.empgrupo_cod, m.emp_cod, m.gpmaq_cod) = (o.empgrupo_cod, o.emp_cod, o.gpmaq_cod)
        WHERE o.empgrupo_cod = p_empgrupo_cod AND o.emp_cod = p_emp_cod
    ) g
    WHERE NOT EXISTS (
        SELECT 1 FROM jsonb_each_text(coalesce(p_opciones::jsonb -> 'FILTROS', '{}')) f
        WHERE to_jsonb(g) ->> lower(f.key) IS DISTINCT FROM f.value)
    ORDER BY g.id
$$;
