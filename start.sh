#!/bin/sh
# Builds and starts Ligue1 Pocket 10. It first starts the feed and FTP stand-in
# (stubs/servidor.py) over the folder feed/: what is put in feed/ligue1/ is what Update and
# Live download, and Subir uploads there. With no display it starts a 480x640 Xvfb screen (:5)
# with matchbox-window-manager, which shows the window full-screen as on the phone. What it
# started ends when the program ends.
set -e
cd "$(dirname "$0")"
mkdir -p feed/ligue1
[ "$(id -u)" = 0 ] && puerto_ftp=21 || puerto_ftp=2121
/usr/bin/python3 stubs/servidor.py feed 8765 $puerto_ftp > feed/servidor.log 2>&1 &
procesos=$!
trap 'kill $procesos' EXIT
export http_proxy=http://127.0.0.1:8765
dotnet build src -v q -nologo
if [ -z "$DISPLAY" ]; then
    export DISPLAY=:5
    Xvfb :5 -screen 0 480x640x24 &
    procesos="$procesos $!"
    sleep 1
    matchbox-window-manager -use_titlebar no &
    procesos="$procesos $!"
fi
cd src/bin/Debug/net48
mono Ligue1_Pocket_10.exe
