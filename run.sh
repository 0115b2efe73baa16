#!/usr/bin/env bash
# Builds and serves the site on http://127.0.0.1:8080/ until stopped; "test": runs the tests on a fresh database.
set -e
cd "$(dirname "$0")"
root=$PWD
if ! type -P fastcgi-mono-server4 nginx sqlite3 >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-fastcgi-server4 nginx sqlite3
fi
dotnet build src
[ "$1" != test ] || rm -rf src/App_Data/myDatabase.db src/Files
[ -f src/App_Data/myDatabase.db ] || sqlite3 src/App_Data/myDatabase.db < src/App_Data/schema.sql
mkdir -p src/Files run
cat > run/nginx.conf <<CONF
daemon off; pid $root/run/nginx.pid; error_log stderr;
events {}
http {
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location ~ ^/(bin|obj|App_Data)/ { return 404; }
        location / { include /etc/nginx/fastcgi.conf; fastcgi_pass 127.0.0.1:9000; }
    }
}
CONF
(cd src && exec fastcgi-mono-server4 --applications=/:. --socket=tcp:127.0.0.1:9000) & mono=$!
nginx -p "$root/run" -c nginx.conf & web=$!
trap 'kill $mono $web' EXIT
if [ "$1" != test ]; then wait; exit; fi
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
dotnet test tests
