#!/bin/sh
# Builds BriteVo and starts it as a user here runs it: a converter stand-in on COM3 playing
# stubs/rooms.txt, the modem-line shim, and upinfo.ini pointing the update checks at
# http://127.0.0.1:8000/. Without a DISPLAY it opens its own screen :99 under Xvfb with metacity
# (look at it with: DISPLAY=:99 import -window root shot.png). Arguments go to BriteVo.exe.
set -e
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/src" -c Release -nologo -v q
gcc -shared -fPIC -o "$root/stubs/modemshim.so" "$root/stubs/modemshim.c" -ldl
cd "$root/src/bin/Release/net48"
printf 'http://127.0.0.1:8000/\nbritevo_new_version.asp\nbritevo_update_list.asp\n' > upinfo.ini

python3 "$root/stubs/converter.py" COM3 "$root/stubs/rooms.txt" &
converter=$!
trap 'kill $converter $screen 2>/dev/null' EXIT
if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1600x1000x24 -nolisten tcp &
    screen=$!
    export DISPLAY=:99
    sleep 1
    metacity 2>/dev/null &
    sleep 1
fi
LD_PRELOAD="$root/stubs/modemshim.so" MONO_IOMAP=all FONTCONFIG_FILE="$root/stubs/fonts.conf" mono BriteVo.exe "$@"
