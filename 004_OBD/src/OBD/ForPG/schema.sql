-- Schema of the OBD database (PostgreSQL), as far as the program's SQL uses it:
--   kollision    <- FileData.Collision.pgSQLInsert / pgSQLExists
--   clientdata   <- FileData.CMM.pgSQLInsert / pgSQLExists, PostgresConnection.get_clientdata
--   t_temperatur <- PostgresConnection.writeTemperatur
-- Idempotent: safe to load again into an existing database.

CREATE TABLE IF NOT EXISTS kollision (
    sernr    text NOT NULL,
    sensor   text,
    status   text,
    posx     double precision,
    posy     double precision,
    posz     double precision,
    posa     double precision,
    vx       double precision,
    vy       double precision,
    vz       double precision,
    vg       double precision,
    tkx      double precision,
    tky      double precision,
    tkz      double precision,
    tkv      double precision,
    zugriff  text,
    carrier  text,
    tstamp   timestamp NOT NULL,   -- start of the collision
    tstampe  timestamp             -- end of the collision
);
CREATE INDEX IF NOT EXISTS kollision_sernr_tstamp ON kollision (sernr, tstamp);

CREATE TABLE IF NOT EXISTS clientdata (
    sernr              text PRIMARY KEY,
    tstamp             timestamp DEFAULT now(),  -- set by the UPDATE only
    von                timestamp,
    bis                timestamp,
    xyz                double precision,
    x                  double precision,
    y                  double precision,
    z                  double precision,
    probings           integer,
    status             double precision,
    wh                 double precision,
    nextmaintenance    timestamp,
    version_rftrans    text,
    version_rftrans_s  text,
    version_gtempfiles text,
    version_client     text
);

CREATE TABLE IF NOT EXISTS t_temperatur (
    sernr    text NOT NULL,
    messwert double precision,
    slot     integer NOT NULL,
    tstamp   timestamp NOT NULL
);
CREATE INDEX IF NOT EXISTS t_temperatur_sernr_tstamp_slot ON t_temperatur (sernr, tstamp, slot);
