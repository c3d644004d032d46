#!/usr/bin/env bash
# Builds and starts the game: the game-server stand-in (HTTP on 127.0.0.1:8080, TCP 9899) and the
# player stand-in, which opens the login window and reads commands (show, click, type, wait, quit)
# from standard input; the server's log is run/server.log. The picture (FTP) server, ProFTPD on
# 127.0.0.1:2121, serves run/ftp/files. Usage: bash start.sh [--script REPLY_SCRIPT]
set -euo pipefail
cd "$(dirname "$0")"
script=stubs/GameServer/bin/Debug/net48/default.txt
while [ $# -gt 0 ]; do
  case "$1" in
    --script) script=$(realpath "$2"); shift 2;;
    *) echo "usage: bash start.sh [--script FILE]" >&2; exit 2;;
  esac
done
export MONO_IOMAP=all
dotnet build Game.slnx -v q -nologo >&2
mkdir -p run/files
# The server reads its standard input from a pipe held open by this script: it stops when the
# script ends.
rm -f run/server.in && mkfifo run/server.in
mono stubs/GameServer/bin/Debug/net48/GameServer.exe --port 8080 --script "$script" --files run/files < run/server.in > run/server.log 2>&1 &
server=$!
exec 3> run/server.in
ftp=$(bash stubs/FtpServer/start-ftp.sh run/ftp/files)
trap 'exec 3>&-; kill $server $ftp 2>/dev/null || true' EXIT
sleep 1
mono stubs/Player/bin/Debug/net48/PlayerHost.exe --persistent run/persistent
