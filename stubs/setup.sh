#!/bin/bash
# Prepares this machine (as root; idempotent): Mono with Windows Forms, Xvfb, the storage
# replacement's certificate (trusted system-wide and by Mono) and its host names in /etc/hosts.
set -e
NAMES="auth.authservice.example www.fileshare.example storage.fileshare.example"
CRT=/usr/local/share/ca-certificates/dalrato-stub.crt
KEY=/etc/ssl/private/dalrato-stub.key

if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] \
   || ! ls /usr/lib/libgdiplus.so* >/dev/null 2>&1 || ! dpkg -s ca-certificates-mono >/dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel libmono-system-windows-forms4.0-cil \
        libmono-system-web4.0-cil libgdiplus ca-certificates-mono xvfb xauth openssl
fi

if [ ! -s "$CRT" ] || [ ! -s "$KEY" ]; then
    SAN="DNS:localhost"
    for n in $NAMES; do SAN="$SAN,DNS:$n"; done
    mkdir -p "$(dirname "$KEY")"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=dalrato storage stand-in" \
        -addext "subjectAltName=$SAN" -addext "basicConstraints=critical,CA:TRUE" -keyout "$KEY" -out "$CRT" 2>/dev/null
    chmod 600 "$KEY"
    update-ca-certificates >/dev/null
fi

for n in $NAMES; do
    grep -qE "^127\.0\.0\.1[[:space:]].*\b$n\b" /etc/hosts || echo "127.0.0.1 $n" >> /etc/hosts
done
