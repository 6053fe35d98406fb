#!/bin/sh
# Sirve la API en http://127.0.0.1:8080/api/... con fastcgi-mono-server4 detrás de nginx.
set -e
PAQUETES="mono-fastcgi-server4 nginx-light"
. "$(dirname "$0")/preparar.sh"
conf="$PWD/src/obj/nginx.conf"
cat > "$conf" <<CONF
pid $PWD/src/obj/nginx.pid;
events {}
http {
    server {
        listen 127.0.0.1:8080;
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
$SUDO nginx -c "$conf"
trap '$SUDO nginx -c "$conf" -s stop' EXIT
trap 'exit 130' INT TERM
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000
