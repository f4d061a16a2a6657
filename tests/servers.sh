#!/usr/bin/env bash
# Starts the local servers the tests need, all on 127.0.0.1 (idempotent):
#   PostgreSQL  :5432  database OBD, user postgres, password <password>, with
#                      004_OBD/src/OBD/ForPG/schema.sql loaded; the host name
#                      db-server.example (PostgresConnection_tests) -> 127.0.0.1 in /etc/hosts
#   ComClient   :8081  stand-in stubs/comclient/comclient.py (stores into the same database)
#   SMTP        :25    keeps each message as a file: $RUN/mail/000001.eml, 000002.eml, ...
#   FTP         :21    anonymous, read-only, serving tests/cmm (pyftpdlib)
# The SMTP keeper and the FTP server are small Python scripts written into $RUN by this file.
# Needs the Debian packages postgresql, python3-psycopg2, python3-pyftpdlib (installed elsewhere).
# Usage: tests/servers.sh [start|stop]    Folders, logs, pid files: $RUN (/tmp/obd-servers).
# Ports can be changed with COMCLIENT_PORT, SMTP_PORT, FTP_PORT.
set -u
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=${OBD_SERVERS_DIR:-/tmp/obd-servers}
PY=/usr/bin/python3
DB=OBD DBUSER=postgres DBPASS='<password>' DBHOST=db-server.example PGP=5432
COMCLIENT_PORT=${COMCLIENT_PORT:-8081} SMTP_PORT=${SMTP_PORT:-25} FTP_PORT=${FTP_PORT:-21}
FTP_ROOT=$ROOT/tests/cmm
SCHEMA=$ROOT/004_OBD/src/OBD/ForPG/schema.sql
failed=0

port_open() { timeout 1 bash -c "exec 3<>/dev/tcp/127.0.0.1/$1" 2>/dev/null; }
wait_for() { # wait_for SECONDS COMMAND...
  local i
  for ((i = 0; i < $1 * 4; i++)); do "${@:2}" && return 0; sleep 0.25; done
  return 1
}
alive() { # alive NAME MARK: the process in $RUN/NAME.pid runs and is ours
  local pid
  pid=$(cat "$RUN/$1.pid" 2>/dev/null) && [ -n "$pid" ] &&
    tr '\0' ' ' <"/proc/$pid/cmdline" 2>/dev/null | grep -q -- "$2"
}
say() { printf '%-11s %s\n' "$1:" "$2"; }

start_bg() { # start_bg NAME PORT MARK NOTE COMMAND...: start in the background, wait for the port
  local name=$1 port=$2 mark=$3 note=$4
  shift 4
  if alive "$name" "$mark"; then
    say "$name" "already running (pid $(cat "$RUN/$name.pid")) on 127.0.0.1:$port$note"; return 0
  fi
  if port_open "$port"; then
    say "$name" "FAILED: 127.0.0.1:$port is taken by another program"; failed=1; return 1
  fi
  setsid nohup "$@" >"$RUN/$name.log" 2>&1 </dev/null &
  echo $! >"$RUN/$name.pid"
  if wait_for 15 port_open "$port"; then
    say "$name" "running (pid $!) on 127.0.0.1:$port$note, log $RUN/$name.log"
  else
    say "$name" "FAILED to answer on 127.0.0.1:$port, see $RUN/$name.log"; failed=1; return 1
  fi
}

start_postgres() {
  local ver line
  if ! pg_isready -q -h 127.0.0.1 -p $PGP; then
    ver=$(ls /usr/lib/postgresql | sort -V | tail -1)
    line=$(pg_lsclusters -h 2>/dev/null | awk -v p=$PGP '$3 == p {print $1, $2; exit}')
    if [ -z "$line" ]; then
      line="$ver main"
      pg_createcluster -p $PGP $line >"$RUN/postgresql.log" 2>&1 ||
        { say postgresql "FAILED: pg_createcluster $line, see $RUN/postgresql.log"; failed=1; return 1; }
    fi
    pg_ctlcluster $line start >>"$RUN/postgresql.log" 2>&1
    echo "$line" >"$RUN/postgresql.started"
    if ! wait_for 30 pg_isready -q -h 127.0.0.1 -p $PGP; then
      say postgresql "FAILED to start cluster $line, see $RUN/postgresql.log"; failed=1; return 1
    fi
  fi
  # user, password, database (as the postgres OS user, over the local socket)
  (cd / && runuser -u postgres -- psql -p $PGP -qAt -v ON_ERROR_STOP=1 >>"$RUN/postgresql.log" 2>&1) <<SQL ||
SELECT 'CREATE ROLE "$DBUSER" LOGIN' WHERE NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$DBUSER') \gexec
ALTER ROLE "$DBUSER" LOGIN PASSWORD '$DBPASS';
SELECT 'CREATE DATABASE "$DB" OWNER "$DBUSER"' WHERE NOT EXISTS (SELECT 1 FROM pg_database WHERE datname = '$DB') \gexec
SQL
    { say postgresql "FAILED to create user/database, see $RUN/postgresql.log"; failed=1; return 1; }
  # the schema, as that user over TCP with the password (so the tables belong to it)
  if ! PGPASSWORD=$DBPASS PGOPTIONS='-c client_min_messages=warning' psql -h 127.0.0.1 -p $PGP \
      -U "$DBUSER" -d "$DB" -q -v ON_ERROR_STOP=1 -f "$SCHEMA" >>"$RUN/postgresql.log" 2>&1; then
    say postgresql "FAILED to load $SCHEMA, see $RUN/postgresql.log"; failed=1; return 1
  fi
  # the host name the test fixture connects to
  if ! grep -qE "^[^#]*[[:space:]]$DBHOST([[:space:]]|\$)" /etc/hosts; then
    echo "127.0.0.1 $DBHOST" >>/etc/hosts
  fi
  if [ "$(getent ahostsv4 $DBHOST | awk '{print $1; exit}')" != 127.0.0.1 ]; then
    say postgresql "FAILED: $DBHOST does not resolve to 127.0.0.1 (see /etc/hosts)"; failed=1; return 1
  fi
  say postgresql "running on 127.0.0.1:$PGP ($DBHOST), database $DB, user $DBUSER, password $DBPASS"
}

write_smtp_keeper() {
  cat >"$RUN/smtp_keeper.py" <<'PY'
# SMTP server for the tests: keeps each message as MAILDIR/NNNNNN.eml
# (envelope in X-Peer/X-MailFrom/X-RcptTo lines, then the message as received).
import os, sys, warnings
warnings.simplefilter("ignore", DeprecationWarning)
import asyncore, smtpd

host, port, maildir = sys.argv[1], int(sys.argv[2]), sys.argv[3]

class Keeper(smtpd.SMTPServer):
    def process_message(self, peer, mailfrom, rcpttos, data, **kw):
        n = len([f for f in os.listdir(maildir) if f.endswith(".eml")]) + 1
        while os.path.exists(os.path.join(maildir, "%06d.eml" % n)):
            n += 1
        tmp = os.path.join(maildir, ".incoming")
        with open(tmp, "wb") as f:
            f.write(("X-Peer: %s\nX-MailFrom: %s\nX-RcptTo: %s\n"
                     % (peer[0], mailfrom, ", ".join(rcpttos))).encode() + data)
        os.replace(tmp, os.path.join(maildir, "%06d.eml" % n))

Keeper((host, port), None, decode_data=False)
print("SMTP keeper on %s:%d -> %s" % (host, port, maildir), flush=True)
asyncore.loop()
PY
}

write_ftp_server() { # pyftpdlib, anonymous read-only; SIZE also in ASCII mode, because
  # Mono's FtpWebRequest sends SIZE without TYPE I first (FileReplication.downloadFile)
  cat >"$RUN/ftp_server.py" <<'PY'
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

class Handler(FTPHandler):
    def ftp_SIZE(self, path):
        kept, self._current_type = self._current_type, "i"
        try:
            return FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = kept

Handler.authorizer = DummyAuthorizer()
Handler.authorizer.add_anonymous(sys.argv[3])  # read-only: "elr"
FTPServer((sys.argv[1], int(sys.argv[2])), Handler).serve_forever()
PY
}

stop_all() {
  local name mark
  for name in ftp:ftp_server.py smtp:smtp_keeper.py comclient:comclient.py; do
    mark=${name#*:} name=${name%%:*}
    if alive "$name" "$mark"; then
      kill "$(cat "$RUN/$name.pid")" && say "$name" "stopped (pid $(cat "$RUN/$name.pid"))"
    fi
    rm -f "$RUN/$name.pid"
  done
  if [ -f "$RUN/postgresql.started" ]; then
    pg_ctlcluster $(cat "$RUN/postgresql.started") stop && say postgresql "stopped cluster $(cat "$RUN/postgresql.started")"
    rm -f "$RUN/postgresql.started"
  fi
}

case "${1:-start}" in
  stop) stop_all; exit 0 ;;
  start) ;;
  *) echo "usage: $0 [start|stop]" >&2; exit 2 ;;
esac

mkdir -p "$RUN/mail" "$FTP_ROOT"
start_postgres
start_bg comclient "$COMCLIENT_PORT" comclient.py " (ComClient stand-in)" \
  env PGHOST=127.0.0.1 PGPORT=$PGP PGDATABASE=$DB PGUSER=$DBUSER PGPASSWORD="$DBPASS" \
  $PY "$ROOT/stubs/comclient/comclient.py" "$COMCLIENT_PORT"
write_smtp_keeper
start_bg smtp "$SMTP_PORT" smtp_keeper.py ", mails kept as $RUN/mail/NNNNNN.eml" \
  $PY "$RUN/smtp_keeper.py" 127.0.0.1 "$SMTP_PORT" "$RUN/mail"
write_ftp_server
start_bg ftp "$FTP_PORT" ftp_server.py ", anonymous read-only on $FTP_ROOT" \
  $PY "$RUN/ftp_server.py" 127.0.0.1 "$FTP_PORT" "$FTP_ROOT"
exit $failed
