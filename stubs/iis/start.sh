#!/usr/bin/env bash
# Stand-in for IIS: serves the built 009 ASMX service (DpuService.asmx) on 127.0.0.1:<port>
# through nginx and fastcgi-mono-server4, at http://127.0.0.1:<port>/<module>/DpuService.asmx, the
# address the 005 client builds. Usage: stubs/iis/start.sh [port [module]]   (default 8080 DpuServer)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
site=$here/../../009_DpuWebServiceLayer
port=${1:-8080}
module=${2:-DpuServer}
run=$(mktemp -d /tmp/dpu-iis.XXXXXX)
app=$run/www/$module
mkdir -p "$app"
cp "$site/DpuService.asmx" "$site/Web.config" "$app/"
cp -r "$site/bin/Debug/net48" "$app/bin"
sed -e "s|@RUN@|$run|g" -e "s|@APP@|$run/www|g" -e "s|@PORT@|$port|g" "$here/nginx.conf" > "$run/nginx.conf"
fastcgi-mono-server4 /applications=/$module/:"$app" /socket=unix:"$run/fastcgi.sock" > "$run/fastcgi.log" 2>&1 &
fcgi=$!
for i in $(seq 50); do [ -S "$run/fastcgi.sock" ] && break; sleep 0.2; done
nginx -c "$run/nginx.conf" -p "$run" &
ngx=$!
trap 'kill $fcgi $ngx 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
echo "ASMX service: http://127.0.0.1:$port/$module/DpuService.asmx"
wait $ngx
