#!/usr/bin/env bash
# Starts the example promotion site: builds PromoNet and the stand-in PromoNet service, starts the
# service, seeds one promotion with one extra field, and serves example/ through
# fastcgi-mono-server4 behind nginx on 127.0.0.1. Ctrl-C stops all that it started.
set -eu
cd "$(dirname "$0")/.."
root=$PWD
service=http://127.0.0.1:8791
site_port=8790
fastcgi_port=9790

dotnet build stubs/PromoNetService -c Release -v quiet -nologo
mkdir -p example/bin
cp src/bin/Release/net48/PromoNet.dll example/bin/

run=$(mktemp -d)
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 130' INT TERM

mono stubs/PromoNetService/bin/Release/net48/PromoNetService.exe "$service/" &
pids+=($!)
for i in $(seq 60); do curl -s -o /dev/null "$service/" && break; sleep 0.5; done

auth="pnauthentication: example"
end=$(date -d '+1 year' +%Y-%m-%dT00:00:00)
curl -sf -o /dev/null -H "$auth" -H "Content-Type: text/xml" "$service/testservice.svc/promos/create" \
    -d "<promo><name>Summer Draw</name><client>acme</client><end-date>$end</end-date></promo>"
curl -sf -o /dev/null -H "$auth" "$service/testservice.svc/promos/createfield/1/0/colour/True"

cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$site_port;
    root $root/example;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fastcgi_port;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:$root/example/ /socket=tcp:127.0.0.1:$fastcgi_port &
pids+=($!)
nginx -e "$run/error.log" -p "$run" -c "$run/nginx.conf" &
pids+=($!)

echo "Example site: http://127.0.0.1:$site_port/Default.aspx"
wait
