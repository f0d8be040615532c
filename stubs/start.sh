#!/usr/bin/env bash
# Starts the program with its stand-ins (see README): a socat pty pair as the radio's serial line
# (/tmp/doozy0 for the program, /tmp/doozy1 for stubs/radio.py), the reflector and APRS-IS
# stand-ins, and the program in run/, whose hosts files point DCS001 and REF001 at 127.0.0.1.
set -e
cd "$(dirname "$0")/.."
dotnet build src -v q -nologo
gcc -shared -fPIC -o stubs/ptyfix.so stubs/ptyfix.c -ldl
mkdir -p run
cp src/bin/Debug/net48/*_Hosts.txt run/
sed -i -E 's/^(DCS001|REF001)\s.*/\1\t127.0.0.1/' run/DCS_Hosts.txt run/DPlus_Hosts.txt
[ -f run/doozy.ini ] || printf '[GENERAL]\nmyCall=NOCALL\ncomport=/tmp/doozy0\nAPRSenabled=false\n' > run/doozy.ini
grep -q ' aprs.lorbelia.example' /etc/hosts || echo '127.0.0.1 aprs.lorbelia.example' >> /etc/hosts
trap 'kill $(jobs -p) 2>/dev/null' EXIT
socat pty,raw,echo=0,link=/tmp/doozy0 pty,raw,echo=0,link=/tmp/doozy1 &
python3 stubs/reflector.py > run/reflector.log &
python3 stubs/aprsis.py > run/aprsis.log &
cd run && LD_PRELOAD=$PWD/../stubs/ptyfix.so mono ../src/bin/Debug/net48/Doozy.exe
