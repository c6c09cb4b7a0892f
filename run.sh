#!/usr/bin/env bash
# 客服通: build, test and start (see README.md)
#   ./run.sh build   build everything into bin/ (xbuild)
#   ./run.sh test    build, then run the tests (dotnet test) under Xvfb
#   ./run.sh start   build, start the stand-ins on 127.0.0.1 and run 客服通软件.exe
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
# 以 bin\FindServer.exe 启动的程序，Mono 把 bin 的上一级当作程序目录：在 bin 里找程序集
export MONO_PATH="$PWD/bin"
ROOT=$PWD
CRM_PORT=${CRM_PORT:-18080}

build() {
    xbuild /nologo /v:minimal KeFuTong.sln
}

display() {
    if [ -z "$DISPLAY" ]; then
        Xvfb :91 -screen 0 1280x1024x24 >/dev/null 2>&1 &
        export DISPLAY=:91
        sleep 1
    fi
}

case "$1" in
    build)
        build
        ;;
    test)
        build
        display
        dotnet test tests/KeFuTong.Tests
        ;;
    start)
        build
        display
        export KEHUBAO_PORT=${KEHUBAO_PORT:-9300}
        # CRM 与厂商服务的替身、FTP 替身（端口 821）
        mkdir -p bin/run/ftp
        [ -d bin/run/crm ] || cp -r stubs/CrmServer/data bin/run/crm
        mono bin/CrmServer.exe "$CRM_PORT" bin/run/crm > bin/run/crm.log 2>&1 &
        CRM_PID=$!
        /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 821 -u '<FTP_USER>' -P '<FTP_PASSWORD>' -d bin/run/ftp -w > bin/run/ftp.log 2>&1 &
        FTP_PID=$!
        trap 'kill $CRM_PID $FTP_PID 2>/dev/null' EXIT
        cd bin
        sed -i -e "s|key=\"HttpServer\" value=\"[^\"]*\"|key=\"HttpServer\" value=\"http://127.0.0.1:$CRM_PORT\"|" \
               -e "s|key=\"ServiceUrl\" value=\"[^\"]*\"|key=\"ServiceUrl\" value=\"http://127.0.0.1:$CRM_PORT\"|" ClientConfig.config
        echo "客户宝替身: 127.0.0.1:$KEHUBAO_PORT  CRM 替身: http://127.0.0.1:$CRM_PORT  DISPLAY=$DISPLAY"
        mono 客服通软件.exe
        ;;
    *)
        sed -n 2,5p "$0"
        exit 2
        ;;
esac
