#!/bin/sh
# Installs what the tests need (Debian), builds, and runs the tests under Xvfb.
set -e
cd "$(dirname "$0")/.."
if [ "$(id -u)" = 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil \
        libgdiplus xvfb xauth python3-pyftpdlib matchbox-window-manager >/dev/null
fi
dotnet build tests -v q -nologo
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export http_proxy=http://127.0.0.1:8765
xvfb-run -a -s "-screen 0 480x640x24" mono "$runner" tests/bin/Debug/net48/Ligue1_Pocket_10.Tests.dll -noshadow -parallel none -xml tests/bin/resultado.xml
sed -n 's/.*<assembly .* passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' tests/bin/resultado.xml
