#!/bin/sh
# Preparación común de test.sh y start.sh: instala lo que falta de Debian, arranca PostgreSQL,
# crea el rol y la base dalrazo, carga stubs/planif_pkg.sql y compila.
set -e
cd "$(dirname "$0")/.."
[ "$(id -u)" = 0 ] || SUDO=sudo
faltan=""
for paquete in mono-devel postgresql $PAQUETES; do
    dpkg -s "$paquete" >/dev/null 2>&1 || faltan="$faltan $paquete"
done
if [ -n "$faltan" ]; then
    $SUDO apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -qq $faltan
fi
$SUDO service postgresql start
until $SUDO runuser -u postgres -- pg_isready -q; do sleep 1; done
psql_postgres() { $SUDO runuser -u postgres -- psql -v ON_ERROR_STOP=1 -tAc "$1"; }
[ "$(psql_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'dalrazo'")" = 1 ] || psql_postgres "CREATE ROLE dalrazo LOGIN PASSWORD 'dalrazo'"
[ "$(psql_postgres "SELECT 1 FROM pg_database WHERE datname = 'dalrazo'")" = 1 ] || psql_postgres "CREATE DATABASE dalrazo OWNER dalrazo"
PGPASSWORD=dalrazo PGOPTIONS=--client-min-messages=warning psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U dalrazo -d dalrazo -f stubs/planif_pkg.sql
dotnet build src/Dalrazo.Api.csproj
