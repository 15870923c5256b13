#!/bin/bash
# Builds the site, starts MariaDB (if not running), fastcgi-mono-server4 and nginx. Run as root.
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo
mkdir -p .run
kill $(cat .run/*.pid 2>/dev/null) 2>/dev/null && sleep 1 || true

mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb -e "CREATE DATABASE IF NOT EXISTS welcomeimage;
    CREATE USER IF NOT EXISTS 'welcomeimage'@'localhost' IDENTIFIED BY 'welcomeimage';
    GRANT ALL ON welcomeimage.* TO 'welcomeimage'@'localhost';"
mariadb welcomeimage < schema.sql

MONO_IOMAP=all setsid fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > .run/mono.log 2>&1 &
echo $! > .run/mono.pid
nginx -p "$PWD/.run/" -c "$PWD/nginx.conf" -e error.log

url=http://127.0.0.1:8080/listWelcomeImage.aspx?productLevelId=1
for i in $(seq 60); do curl -sf -o /dev/null "$url" && break; sleep 1; done
echo "Site: $url"
