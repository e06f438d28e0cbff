-- Writes and the application log (022 LogWriter, InstInsToLog; the replicator gives new rows their
-- number from the sequence of no_<table>).
CREATE TABLE logapplicatif (
    no_logapplicatif bigserial PRIMARY KEY,
    datetime timestamp NOT NULL DEFAULT (now() AT TIME ZONE 'utc'),
    date date,
    no_magasin bigint,
    caisse integer DEFAULT 0,
    titre varchar(100) NOT NULL DEFAULT '',
    type integer NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0
);

CREATE TABLE detlog (
    no_detlog bigserial PRIMARY KEY,
    no_logapplicatif bigint NOT NULL REFERENCES logapplicatif ON DELETE CASCADE,
    datetime timestamp NOT NULL DEFAULT (now() AT TIME ZONE 'utc'),
    message text NOT NULL DEFAULT '',
    type integer NOT NULL DEFAULT 0,
    refsolution bigint NOT NULL DEFAULT 0,
    typemessage integer NOT NULL DEFAULT 0
);
CREATE INDEX detlog_no_logapplicatif ON detlog (no_logapplicatif);

-- upper() of a timestamp is its text: the log list (ListeLog) shows UPPER(l.datetime), and
-- TacheRalvemexVente's UNION sets it beside text columns.
CREATE FUNCTION upper(timestamp without time zone) RETURNS text
    LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
