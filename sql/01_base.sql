-- The suite's schema: tables, keys, sequences and functions that the code reads and writes.
-- Later files add the tables of each part's jobs.
SET client_min_messages = warning;
