#!/bin/bash
# One-time setup of a Debian machine: Mono with WinForms, GDI+ and a virtual display for the windows.
set -e
export DEBIAN_FRONTEND=noninteractive
apt-get update -q
apt-get install -y -q mono-devel libmono-system-windows-forms4.0-cil libgdiplus xvfb xauth ca-certificates-mono
