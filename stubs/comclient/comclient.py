#!/usr/bin/python3
# Stand-in for the "ComClient" upload service (the vendor's web service that the
# program reaches at http://127.0.0.1:8081/comclient/services/ObdUpload/...).
# The real service can't be had; this one accepts the same three POSTs that
# 004_OBD/src/OBD/ComClientConnection.cs sends and stores each record in the
# same PostgreSQL tables as PostgresConnection does (004_OBD/src/OBD/ForPG/schema.sql):
#   uploadClientData      {"obdClientData": {...}}      -> clientdata (insert, or update by sernr)
#   uploadCollisionData   {"obdCollisionData": {...}}   -> kollision (skipped if sernr+tstamp exist)
#   uploadTemperatureData {"obdTemperatureData": {...}} -> t_temperatur (skipped if sernr+tstamp+slot exist)
# Success is any 2xx (WriteDataToDatabase only checks that GetResponse() does not
# throw); a body it can't read gets 400, an unknown path 404, a database failure 500.
#
# Usage: /usr/bin/python3 comclient.py [PORT]   (or COMCLIENT_PORT; default 8081,
# COMCLIENT_HOST default 127.0.0.1). PostgreSQL: PGHOST (127.0.0.1), PGPORT (5432),
# PGDATABASE (OBD), PGUSER (postgres), PGPASSWORD (<password>).
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

import psycopg2

PREFIX = "/comclient/services/ObdUpload/"


def num(v):
    """'' -> NULL; accept a decimal comma (collision values use the current culture)."""
    v = str(v).strip().replace(",", ".")
    return v or None


def text(v):
    return str(v)


def ts(v):
    return str(v).strip() or None


# JSON field -> (column, converter)
CLIENT = {"serialNumber": ("sernr", text), "from": ("von", ts), "to": ("bis", ts),
          "xyz": ("xyz", num), "x": ("x", num), "y": ("y", num), "z": ("z", num),
          "probings": ("probings", num), "status": ("status", num), "wh": ("wh", num),
          "nextMaintenance": ("nextmaintenance", ts), "versionClient": ("version_client", text),
          "versionRftrans": ("version_rftrans", text), "versionRftransS": ("version_rftrans_s", text),
          "versionGtempfiles": ("version_gtempfiles", text)}
COLLISION = {"serialNumber": ("sernr", text), "sensor": ("sensor", text), "status": ("status", text),
             "posX": ("posx", num), "posY": ("posy", num), "posZ": ("posz", num), "posA": ("posa", num),
             "vX": ("vx", num), "vY": ("vy", num), "vZ": ("vz", num), "vG": ("vg", num),
             "tkX": ("tkx", num), "tkY": ("tky", num), "tkZ": ("tkz", num), "tkV": ("tkv", num),
             "access": ("zugriff", text), "carrier": ("carrier", text),
             "beginCollision": ("tstamp", ts), "endCollision": ("tstampe", ts)}
TEMPERATURE = {"serialNumber": ("sernr", text), "timestamp": ("tstamp", ts),
               "measuredValue": ("messwert", num), "slot": ("slot", num)}

# path -> (JSON key, field map, table, key columns for "already there")
SERVICES = {"uploadClientData": ("obdClientData", CLIENT, "clientdata", None),
            "uploadCollisionData": ("obdCollisionData", COLLISION, "kollision", ("sernr", "tstamp")),
            "uploadTemperatureData": ("obdTemperatureData", TEMPERATURE, "t_temperatur",
                                      ("sernr", "tstamp", "slot"))}


def connect():
    return psycopg2.connect(host=os.environ.get("PGHOST", "127.0.0.1"),
                            port=os.environ.get("PGPORT", "5432"),
                            dbname=os.environ.get("PGDATABASE", "OBD"),
                            user=os.environ.get("PGUSER", "postgres"),
                            password=os.environ.get("PGPASSWORD", "<password>"),
                            connect_timeout=5)


def first_line(e):
    return (str(e).strip().splitlines() or [type(e).__name__])[0]


def store(table, row, keys):
    cols = list(row)
    names, marks = ", ".join(cols), ", ".join(["%s"] * len(cols))
    vals = [row[c] for c in cols]
    if keys is None:  # clientdata: insert, or update when the serial number exists
        sets = ", ".join([f"{c} = EXCLUDED.{c}" for c in cols if c != "sernr"] + ["tstamp = now()"])
        sql = (f"INSERT INTO clientdata ({names}, tstamp) VALUES ({marks}, now()) "
               f"ON CONFLICT (sernr) DO UPDATE SET {sets} "
               "RETURNING (xmax = 0)")
    else:
        cond = " AND ".join(f"{k} = %s" for k in keys)
        sql = (f"INSERT INTO {table} ({names}) SELECT {marks} "
               f"WHERE NOT EXISTS (SELECT 1 FROM {table} WHERE {cond}) RETURNING true")
        vals += [row[k] for k in keys]
    conn = connect()
    try:
        with conn, conn.cursor() as cur:
            cur.execute(sql, vals)
            got = cur.fetchone()
    finally:
        conn.close()
    if got is None:
        return "exists"
    return "inserted" if got[0] else "updated"


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"  # answers "Expect: 100-continue", as .NET sends it

    def body(self):
        if "chunked" in self.headers.get("Transfer-Encoding", "").lower():
            data = b""
            while True:
                size = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if size == 0:
                    while self.rfile.readline() not in (b"\r\n", b"\n", b""):
                        pass
                    return data
                data += self.rfile.read(size)
                self.rfile.readline()
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def answer(self, code, msg):
        data = (msg + "\n").encode()
        self.send_response(code)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        raw = self.body()
        path = self.path.split("?", 1)[0]
        service = SERVICES.get(path[len(PREFIX):]) if path.startswith(PREFIX) else None
        if service is None:
            return self.answer(404, f"unknown service {path}")
        key, fields, table, keys = service
        try:
            rec = json.loads(raw.decode("utf-8-sig"))[key]
            row = {col: conv(rec[f]) for f, (col, conv) in fields.items() if f in rec}
            if not row.get("sernr") or (keys and any(row.get(k) is None for k in keys)):
                raise ValueError("serialNumber/timestamp/slot missing")
        except (ValueError, KeyError, TypeError, AttributeError) as e:
            return self.answer(400, f"bad body for {key}: {e!r}")
        try:
            result = store(table, row, keys)
        except psycopg2.DataError as e:  # e.g. a value that is no number or timestamp
            return self.answer(400, f"bad value: {first_line(e)}")
        except psycopg2.Error as e:
            return self.answer(500, f"database error: {first_line(e)}")
        self.answer(200, f"OK {table} {result}")


def main():
    port = int(sys.argv[1] if len(sys.argv) > 1 else os.environ.get("COMCLIENT_PORT", "8081"))
    server = ThreadingHTTPServer((os.environ.get("COMCLIENT_HOST", "127.0.0.1"), port), Handler)
    print(f"comclient stand-in on {server.server_address[0]}:{port}", flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
