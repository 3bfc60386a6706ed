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

# The drive service stand-in's self-signed certificate for localhost, trusted by Mono.
cd "$(dirname "$0")/stubs/DriveServer"
if [ ! -f localhost.pfx ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" -keyout localhost.key -out localhost.crt
  openssl pkcs12 -export -passout pass: -inkey localhost.key -in localhost.crt -out localhost.pfx
fi
cert-sync --user localhost.crt
