#!/usr/bin/env bash
# Starts the stand-in for www.wikidata.org, api.tvmaze.com, deploy.vendor.example, api.vendor.example and
# google.com (server.py) on 127.0.0.1:443, and Support's mail server (stubs/smtp/server.py) on
# 127.0.0.1:2525. Runs as root: makes a CA and a certificate for those names in .run/, trusts the CA
# for Debian (update-ca-certificates) and Mono (cert-sync), maps the names to 127.0.0.1 in /etc/hosts,
# starts the servers in the background and waits until they answer. Re-runnable.
# WEB_STUB_DEPLOY_DIR: folder served as https://deploy.vendor.example/ (default stubs/web/.run/deploy);
# POSTs to https://api.vendor.example/.../product-version are appended to its product-version.log.
# Stop with stubs/web/stop.sh.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
run=$here/.run
deploy=$(mkdir -p "${WEB_STUB_DEPLOY_DIR:-$run/deploy}" && cd "${WEB_STUB_DEPLOY_DIR:-$run/deploy}" && pwd)
mkdir -p "$run"
names="www.wikidata.org api.tvmaze.com deploy.vendor.example api.vendor.example google.com"
command -v python3 >/dev/null || { apt-get update -qq && apt-get install -y -qq python3 >/dev/null; }

if [ "$(cat "$run/names" 2>/dev/null)" != "$names" ]; then
  echo "$names" > "$run/names"
  bash "$here/stop.sh" # a server that runs holds the old certificate
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=MovieRenamer stand-in CA" \
    -keyout "$run/ca.key" -out "$run/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=www.wikidata.org" \
    -keyout "$run/server.key" -out "$run/server.csr" 2>/dev/null
  printf 'subjectAltName=%s\nextendedKeyUsage=serverAuth\n' "$(echo "DNS:$names" | sed 's/ /,DNS:/g')" > "$run/server.ext"
  openssl x509 -req -in "$run/server.csr" -CA "$run/ca.crt" -CAkey "$run/ca.key" -CAcreateserial \
    -days 825 -sha256 -extfile "$run/server.ext" -out "$run/server.crt" 2>/dev/null
fi

if ! cmp -s "$run/ca.crt" /usr/local/share/ca-certificates/movierenamer-stub-ca.crt; then
  cp "$run/ca.crt" /usr/local/share/ca-certificates/movierenamer-stub-ca.crt
  update-ca-certificates >/dev/null 2>&1
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null
fi

for n in $names; do
  grep -qE "^127\.0\.0\.1[[:space:]]+$n([[:space:]]|\$)" /etc/hosts || echo "127.0.0.1 $n" >> /etc/hosts
done

# The mail stand-in: each message lands in stubs/smtp/.run/mail.
smtp=$here/../smtp/.run
if ! { [ -f "$smtp/server.pid" ] && kill -0 "$(cat "$smtp/server.pid")" 2>/dev/null; }; then
  mkdir -p "$smtp"
  nohup python3 "$here/../smtp/server.py" "$smtp/mail" > "$smtp/server.log" 2>&1 &
  echo $! > "$smtp/server.pid"
fi
for _ in $(seq 50); do (: > /dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.2; done

# Already running for the same folder: keep it; else (re)start.
if [ -f "$run/server.pid" ] && kill -0 "$(cat "$run/server.pid")" 2>/dev/null; then
  if [ "$(cat "$run/deploy-dir" 2>/dev/null)" = "$deploy" ]; then echo "web stand-in already running"; exit 0; fi
  bash "$here/stop.sh"
fi
echo "$deploy" > "$run/deploy-dir"
nohup python3 "$here/server.py" "$run/server.crt" "$run/server.key" "$deploy" > "$run/server.log" 2>&1 &
echo $! > "$run/server.pid"

for _ in $(seq 50); do
  if python3 - <<'EOF' 2>/dev/null; then echo "web stand-in running (deploy folder $deploy)"; exit 0; fi
import ssl, urllib.request
urllib.request.urlopen("https://www.wikidata.org/w/api.php?action=wbsearchentities&search=x",
    context=ssl.create_default_context(cafile="/etc/ssl/certs/ca-certificates.crt"), timeout=2)
EOF
  sleep 0.2
done
echo "web stand-in did not answer; see $run/server.log" >&2
exit 1
