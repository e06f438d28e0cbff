-- D2: what the line entry of orders and receipts (SaisieCdeRec) reads outside 023.
-- Quantity of an article reserved by customer orders (Detail.ARev, the "Cde client" row).
ALTER TABLE article ADD COLUMN IF NOT EXISTS rev integer DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS cde integer DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS pamp numeric DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS premier_pa numeric DEFAULT 0;
-- An article sold loose as well as in its packs.
ALTER TABLE critmod ADD COLUMN IF NOT EXISTS vrac boolean DEFAULT false;
ALTER TABLE critmod ADD COLUMN IF NOT EXISTS no_colisgrille bigint;
ALTER TABLE code ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;
-- Pack grids: how many of each size one pack holds.
CREATE TABLE IF NOT EXISTS colisgrille (
    no_colisgrille bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);
CREATE TABLE IF NOT EXISTS detcolisgrille (
    no_detcolisgrille bigserial PRIMARY KEY,
    no_colisgrille bigint,
    no_libtaille bigint,
    qte integer DEFAULT 0
);
