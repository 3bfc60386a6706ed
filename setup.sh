#!/bin/bash
# One-time setup of a Debian machine: Mono with WinForms, GDI+ and a virtual display for the windows.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -q
apt-get install -y -q mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth ca-certificates-mono
apt-get install -y -q openssl gcc

# Windows' user32/dwmapi stand-ins, where the system's loader finds them (Mono maps user32.dll to libuser32.so).
gcc -shared -fPIC -o /usr/local/lib/libuser32.so "$(dirname "$0")/stubs/win32/user32.c"
gcc -shared -fPIC -o /usr/local/lib/libdwmapi.so "$(dirname "$0")/stubs/win32/dwmapi.c"
ldconfig

# The drive service stand-in's self-signed certificate for localhost, one per machine (Mono's trust
# store keeps one certificate per subject), copied beside the stand-in and trusted by Mono.
certs=/usr/local/share/drive-server
mkdir -p "$certs"
if [ ! -f "$certs/localhost.pfx" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -keyout "$certs/localhost.key" -out "$certs/localhost.crt"
  openssl pkcs12 -export -passout pass: -inkey "$certs/localhost.key" -in "$certs/localhost.crt" -out "$certs/localhost.pfx"
fi
cp "$certs/localhost.pfx" "$(dirname "$0")/stubs/DriveServer/"
# cert-sync --user makes the given list the user's whole store, but drops a certificate whose subject
# matches one it removes, so the store is emptied first.
rm -f "$HOME/.config/.mono/new-certs/Trust/"*
cert-sync --user "$certs/localhost.crt"
