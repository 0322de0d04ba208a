#!/usr/bin/env bash
# Builds, tests and starts the panel on Debian, under Mono.
#   ./painel.sh test   installs what it needs, builds, starts the services and runs the tests
#   ./painel.sh start  the same up to the services, then opens the panel (under xvfb-run when there is no display)
set -u
cd "$(dirname "$0")"
TELA="-screen 0 1280x800x24"

instalar() {
    if ! command -v mono >/dev/null || ! command -v mariadb >/dev/null || ! command -v xvfb-run >/dev/null; then
        apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mariadb-server xvfb xauth || return 1
    fi
    dotnet build PainelEletronico.sln -v quiet -nologo
}

# The central database (MariaDB with schema.sql and the panel's user) and the stand-in of the
# panel's API, event stream and WebSocket server (stubs/Servidor, on 127.0.0.1:5080).
servicos() {
    mariadb -e "SELECT 1" >/dev/null 2>&1 || service mariadb start || return 1
    mariadb < PainelEletronico/schema.sql || return 1
    mariadb -e "CREATE USER IF NOT EXISTS 'sistema'@'localhost' IDENTIFIED BY 'sistema'; GRANT ALL ON app.* TO 'sistema'@'localhost';" || return 1
    if ! (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null; then
        nohup dotnet stubs/Servidor/bin/Debug/net10.0/Servidor.dll --urls http://127.0.0.1:5080 > stubs/Servidor/servidor.log 2>&1 &
        for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/5080) 2>/dev/null && break; sleep 0.5; done
    fi
}

case "${1:-}" in
    test)
        instalar && servicos || exit 1
        pacotes=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
        saida=$(mktemp)
        timeout 600 xvfb-run -a -s "$TELA" mono "$pacotes/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
            tests/PainelEletronico.Tests/bin/Debug/net48/PainelEletronico.Tests.dll -parallel none -verbose 2>&1 | tee "$saida"
        codigo=${PIPESTATUS[0]}
        terminados=$(grep -c '\[FINISHED\]' "$saida")
        falhas=$(grep -c '\[FAIL\]' "$saida")
        echo "$((terminados - falhas)) passed, $falhas failed"
        [ "$codigo" -eq 0 ] && [ "$falhas" -eq 0 ] && [ "$terminados" -gt 0 ]
        ;;
    start)
        instalar && servicos || exit 1
        programa=PainelEletronico/bin/Debug/net48/PainelEletronico.exe
        if [ -n "${DISPLAY:-}" ]; then exec mono "$programa"; else exec xvfb-run -a -s "$TELA" mono "$programa"; fi
        ;;
    *)
        echo "uso: $0 test|start" >&2
        exit 2
        ;;
esac
