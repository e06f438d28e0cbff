-- Functions that the lists' SQL calls.

-- addstr(a, sep, b): a and b joined by sep; an empty (or NULL) side gives the other alone.
-- AvTreeSorter builds its multi-level reference as addstr(level2, '-', addstr(level1, '-', '')).
CREATE FUNCTION addstr(a text, sep text, b text) RETURNS text AS $$
    SELECT CASE
        WHEN coalesce(a, '') = '' THEN coalesce(b, '')
        WHEN coalesce(b, '') = '' THEN a
        ELSE a || sep || b
    END
$$ LANGUAGE sql IMMUTABLE;

CREATE FUNCTION addstr(a anynonarray, sep text, b text) RETURNS text AS $$
    SELECT addstr(a::text, sep, b)
$$ LANGUAGE sql IMMUTABLE;
