-- B8: the list of sales days (ListeVentes) reads the day's realised turnover and, per ticket, the
-- counters of its lines and of their stock updates.
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS ca_reel numeric DEFAULT 0;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS n_detail integer DEFAULT 0;
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS n_maj integer DEFAULT 0;
-- The kind of sale of a ticket (the tickets count of a day leaves out kind 1).
ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS typevente integer DEFAULT 0;
