-- F1: columns read by the stock correction entry (SaisieAjustement).
ALTER TABLE article ADD COLUMN IF NOT EXISTS pvaht numeric DEFAULT 0;
