-- D1: supplier order and receipt line entry (SaisieCdeRec).

-- Display order of a store in the entry grids (CMagasin.LoadMagasins, ModificationCde).
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS ordermagasin integer NOT NULL DEFAULT 0;
