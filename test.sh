#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, Azurite and its certificate), builds everything, starts
# Azurite and runs all the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
missing=""
command -v mono >/dev/null && command -v cert-sync >/dev/null || missing="$missing mono-complete"
command -v xvfb-run >/dev/null || missing="$missing xvfb"
command -v update-ca-certificates >/dev/null || missing="$missing ca-certificates"
command -v openssl >/dev/null || missing="$missing openssl"
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
dotnet build TorriMex.slnx -nologo -v quiet
[ -f azurite/azurite.pid ] || trap 'azurite/azurite.sh stop' EXIT
azurite/azurite.sh start
export MONO_IOMAP=all
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/bin/Debug/net48/Tests.dll -parallel none
