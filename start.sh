#!/bin/sh
# Builds and starts Ligue1 Pocket 10. With no display it first starts a 480x640 Xvfb
# screen (:5) with matchbox-window-manager, which shows the window full-screen as on the phone.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:5
    Xvfb :5 -screen 0 480x640x24 &
    sleep 1
    matchbox-window-manager -use_titlebar no &
fi
export http_proxy=http://127.0.0.1:8765
cd src/bin/Debug/net48
exec mono Ligue1_Pocket_10.exe
