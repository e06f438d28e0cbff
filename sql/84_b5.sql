-- B5: columns of the line-entry screen (SaisieCdeRec, BrowseCritere): article dates, zoning, quarantine and user properties
ALTER TABLE critmod
    ADD COLUMN IF NOT EXISTS premiere_date_liv timestamp,
    ADD COLUMN IF NOT EXISTS derniere_date_liv timestamp,
    ADD COLUMN IF NOT EXISTS perdatevte timestamp,
    ADD COLUMN IF NOT EXISTS derdatevte timestamp,
    ADD COLUMN IF NOT EXISTS zonage text DEFAULT '',
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Models: tax group, size grid, label and categories the line-entry screen sets on a new model;
-- the default season of a sub-family (SaisieCdeRec reads it for new articles).
ALTER TABLE modele
    ADD COLUMN IF NOT EXISTS no_groupe_taxe bigint,
    ADD COLUMN IF NOT EXISTS no_grille_taille bigint,
    ADD COLUMN IF NOT EXISTS no_sous_famille bigint,
    ADD COLUMN IF NOT EXISTS no_categorie1 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie2 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie3 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie4 bigint;
ALTER TABLE sous_famille ADD COLUMN IF NOT EXISTS no_saison bigint;

-- Availability of an article's sizes (MetierDisponibilite): level in bulk and in packs, dates.
ALTER TABLE dispotaille
    ADD COLUMN IF NOT EXISTS typedispovrac integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS typedispopack integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS datedispovrac timestamp,
    ADD COLUMN IF NOT EXISTS datedispopack timestamp,
    ADD COLUMN IF NOT EXISTS datemep timestamp,
    ADD COLUMN IF NOT EXISTS vractaille boolean DEFAULT false;

-- Article properties 1..40 and model properties 1..60 (SaisieCdeRec writes them on a new model)
DO $$
BEGIN
    FOR i IN 1..60 LOOP
        IF i <= 40 THEN EXECUTE format('ALTER TABLE critmod ADD COLUMN IF NOT EXISTS propriete%s text', i); END IF;
        EXECUTE format('ALTER TABLE modele ADD COLUMN IF NOT EXISTS propriete%s text', i);
    END LOOP;
END $$;
