#!/usr/bin/env bash
# ./jxc.sh start  builds the site and serves web/ at http://localhost:8080/ until Ctrl-C.
# ./jxc.sh test   builds it, serves a fresh copy of web/ with a fresh database on ports 8081 and 9001,
#                 runs the tests in tests/ against it and ends with the line "N passed, N failed".
# IIS's place is taken by fastcgi-mono-server4 behind nginx.
set -u
root=$(cd "$(dirname "$0")" && pwd)
pids=""

build() {
    mkdir -p "$root/web/obj"
    (cd "$root/web" && xbuild /nologo /v:minimal Jxc.csproj) > "$root/web/obj/build.log" 2>&1 ||
        { grep -E "error" "$root/web/obj/build.log"; echo "build failed"; exit 1; }
}

# serve WEB HTTP_PORT FASTCGI_PORT RUN_FOLDER
serve() {
    local web=$1 run=$4
    [ -f "$web/App_Data/jxc.db" ] || sqlite3 "$web/App_Data/jxc.db" < "$web/App_Data/jxc.sql" || exit 1
    mkdir -p "$run" && chmod 755 "$run"
    cat > "$run/nginx.conf" <<EOF
worker_processes 1;
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$2;
        root $web;
        index Default.aspx;
        charset utf-8;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$3;
        }
    }
}
EOF
    MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:"$3" > "$run/mono.log" 2>&1 &
    pids="$pids $!"
    nginx -p "$run" -c "$run/nginx.conf" &
    pids="$pids $!"
    for i in $(seq 120); do
        curl -s -o /dev/null "http://localhost:$2/Tool/error.aspx" && return 0
        sleep 1
    done
    echo "the site did not answer on port $2"; cat "$run/mono.log" "$run/error.log"; exit 1
}

stop() {
    [ -n "$pids" ] && kill $pids 2>/dev/null
    wait 2>/dev/null
}
trap stop EXIT

case "${1:-}" in
start)
    build
    serve "$root/web" 8080 9000 "$root/web/obj/run"
    echo "JXC answers at http://localhost:8080/ (Ctrl-C stops it)"
    trap 'exit 0' INT TERM
    wait
    ;;
test)
    build
    site=$(mktemp -d) && chmod 755 "$site"
    cp -r "$root/web" "$site/web" && rm -rf "$site/web/App_Data/jxc.db" "$site/web/obj"
    serve "$site/web" 8081 9001 "$site/run"
    JXC_URL=http://localhost:8081/ dotnet test "$root/tests/Jxc.Tests.csproj" 2>&1 | tee "$site/test.log"
    summary=$(grep -E "(Passed|Failed)! +- " "$site/test.log" | tail -1)
    passed=$(echo "$summary" | sed -nE 's/.*Passed: *([0-9]+).*/\1/p')
    failed=$(echo "$summary" | sed -nE 's/.*Failed: *([0-9]+).*/\1/p')
    stop
    rm -rf "$site"
    echo "${passed:-0} passed, ${failed:-1} failed"
    [ -n "$passed" ] && [ "${failed:-1}" = 0 ]
    ;;
*)
    echo "usage: $0 start|test"; exit 2
    ;;
esac
