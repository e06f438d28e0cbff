-- Scheduled tasks (004, 033, 035, 036): what their SQL calls.
-- "date_vte + N" (TacheRalvemexVente): a timestamp plus a whole number of days, as date + integer.
CREATE FUNCTION timestamp_plus_jours(timestamp without time zone, integer) RETURNS timestamp without time zone
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + make_interval(days => $2)';
CREATE OPERATOR + (LEFTARG = timestamp without time zone, RIGHTARG = integer, FUNCTION = timestamp_plus_jours);
