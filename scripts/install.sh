#!/usr/bin/env bash
# Installs what the site needs (Debian packages, jQuery) and builds it into src/bin.
set -e
. "$(dirname "$0")/config.sh"
missing=""
for p in mono-devel mono-fastcgi-server4 nginx-light postgresql chromium chromium-driver curl; do
    dpkg -s $p >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi
cd "$ROOT"
npm install --no-audit --no-fund --silent
mkdir -p src/Scripts
cp node_modules/jquery/dist/jquery.min.js src/Scripts/
dotnet build CAP.slnx -v q -nologo
