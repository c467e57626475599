#!/usr/bin/env bash
# Azurite, the storage server, answering https://devstoreaccount1.blob.localhost on 127.0.0.1:443.
#   azurite.sh start   installs it, makes and trusts its certificate (system and Mono), adds the
#                      hosts line and starts it in the background, unless it already listens
#   azurite.sh stop    stops what start started
set -euo pipefail
cd "$(dirname "$0")"
host=devstoreaccount1.blob.localhost
listening() { (exec 3<>/dev/tcp/127.0.0.1/443) 2>/dev/null; }
case "${1:-}" in
start)
  [ -x node_modules/.bin/azurite-blob ] || npm ci --no-audit --no-fund
  if [ ! -f cert/azurite.crt ]; then
    mkdir -p cert
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=$host" \
      -addext "subjectAltName=DNS:$host" -keyout cert/azurite.key -out cert/azurite.crt 2>/dev/null
  fi
  trusted=/usr/local/share/ca-certificates/azurite-devstoreaccount1.crt
  if ! cmp -s cert/azurite.crt "$trusted"; then
    cp cert/azurite.crt "$trusted"
    update-ca-certificates >/dev/null
    cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
  fi
  grep -q " $host\$" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
  if ! listening; then
    nohup node_modules/.bin/azurite-blob --blobHost 127.0.0.1 --blobPort 443 --cert cert/azurite.crt \
      --key cert/azurite.key --location "$(mktemp -d)" > azurite.log 2>&1 &
    echo $! > azurite.pid
    for _ in $(seq 50); do listening && break; sleep 0.2; done
    listening || { cat azurite.log; exit 1; }
  fi
  echo "Azurite listens on https://$host"
  ;;
stop)
  if [ -f azurite.pid ]; then kill "$(cat azurite.pid)" 2>/dev/null || true; rm azurite.pid; fi
  ;;
*)
  echo "usage: $0 start|stop" >&2; exit 2
  ;;
esac
