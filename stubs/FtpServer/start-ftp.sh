#!/usr/bin/env bash
# Starts the picture (FTP) server that the login reply names: Debian's ProFTPD on 127.0.0.1:2121,
# one user ftpuser / ftppass whose home (and FTP root) is FOLDER (default run/ftp/files), which gets the
# server's own pictures from stubs/FtpServer/files (the marker sticker of the reply script's level 301
# and the stickers and cover of its pack 20000) where it has none of its own.
# Its settings, pid and log go in FOLDER/../ftp-state. Prints the server's pid when it listens.
# Usage: bash stubs/FtpServer/start-ftp.sh [FOLDER]     stop: kill "$(cat FOLDER/../ftp-state/proftpd.pid)"
set -euo pipefail
root=$(cd "$(dirname "$0")/../.." && pwd)
folder=${1:-$root/run/ftp/files}
mkdir -p "$folder"
folder=$(cd "$folder" && pwd)
cp -rn "$root/stubs/FtpServer/files/." "$folder/"
state=$(dirname "$folder")/ftp-state
mkdir -p "$state"
if ! command -v proftpd >/dev/null 2>&1; then
  echo "proftpd is missing: apt-get install -y proftpd-basic" >&2; exit 1
fi
# Run as the caller; as root, the server drops to nobody, who then owns the folder.
if [ "$(id -u)" = 0 ]; then
  user=nobody; group=$(id -gn nobody); uid=$(id -u nobody); gid=$(id -g nobody)
  chown -R "$user:$group" "$folder"
else
  user=$(id -un); group=$(id -gn); uid=$(id -u); gid=$(id -g)
fi
hash=$(openssl passwd -1 ftppass 2>/dev/null || perl -e 'print crypt("ftppass", q($1$ftpsalt$))')
printf 'ftpuser:%s:%s:%s::%s:/bin/false\n' "$hash" "$uid" "$gid" "$folder" > "$state/passwd"
chmod 600 "$state/passwd"
cat > "$state/proftpd.conf" <<CONF
ServerName "picture server"
ServerType standalone
Port 2121
DefaultAddress 127.0.0.1
SocketBindTight on
UseIPv6 off
User $user
Group $group
Umask 022
MaxInstances 30
AuthOrder mod_auth_file.c
AuthUserFile $state/passwd
RequireValidShell off
DefaultRoot ~
AllowOverwrite on
UseReverseDNS off
WtmpLog off
PidFile $state/proftpd.pid
ScoreboardFile $state/proftpd.scoreboard
DelayTable none
TransferLog none
SystemLog $state/proftpd.log
CONF
/usr/sbin/proftpd -c "$state/proftpd.conf" >>"$state/proftpd.log" 2>&1
for _ in $(seq 50); do
  if [ -s "$state/proftpd.pid" ] && (exec 3<>/dev/tcp/127.0.0.1/2121) 2>/dev/null; then
    cat "$state/proftpd.pid"; exit 0
  fi
  sleep 0.1
done
echo "the FTP server did not start; see $state/proftpd.log" >&2
cat "$state/proftpd.log" >&2
exit 1
