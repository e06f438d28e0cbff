-- Stock movements (023_Mouvements, norteRo.Metier.Mouvement): what the movement lists, their
-- context actions and the movement objects read and write, beyond the tables of 20_tables.sql
-- and 40_treatments.sql. Functions: array_accum (aggregate into an array), sdiv (safe division).

CREATE OR REPLACE FUNCTION sdiv(a numeric, b numeric) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $2 IS NULL OR $2 = 0 THEN 0 ELSE $1 / $2 END $$;

DO $$ BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_proc WHERE proname = 'array_accum') THEN
        CREATE AGGREGATE array_accum (anycompatible) (sfunc = array_append, stype = anycompatiblearray, initcond = '{}');
    END IF;
END $$;

-- Model data that the movement lines show
ALTER TABLE modele
    ADD COLUMN IF NOT EXISTS reference text DEFAULT '',
    ADD COLUMN IF NOT EXISTS no_marque bigint,
    ADD COLUMN IF NOT EXISTS no_saison bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS no_classification bigint,
    ADD COLUMN IF NOT EXISTS no_categorie1 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie2 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie3 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie4 bigint;
CREATE TABLE IF NOT EXISTS saison (no_saison bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS classification (no_classification bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS categorie1 (no_categorie1 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS categorie2 (no_categorie2 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS categorie3 (no_categorie3 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS categorie4 (no_categorie4 bigserial PRIMARY KEY, libelle text DEFAULT '');
ALTER TABLE magasin
    ADD COLUMN IF NOT EXISTS symbole text DEFAULT '',
    ADD COLUMN IF NOT EXISTS enpvht boolean DEFAULT false;

-- Supplier orders: header state, links, cancellation; detail sale price without tax
ALTER TABLE entcde
    ADD COLUMN IF NOT EXISTS code_ent bigint,
    ADD COLUMN IF NOT EXISTS flag_type integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS coef_pa numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS multi boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS entmulti bigint,
    ADD COLUMN IF NOT EXISTS no_entcdelien bigint,
    ADD COLUMN IF NOT EXISTS date_liv timestamp,
    ADD COLUMN IF NOT EXISTS annulation boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS etiquette integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS note text DEFAULT '',
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE ligcde
    ADD COLUMN IF NOT EXISTS code_ligne bigint,
    ADD COLUMN IF NOT EXISTS ligmulti bigint,
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE detcde
    ADD COLUMN IF NOT EXISTS pv_ht numeric DEFAULT 0;

-- Receipts and other stock slips
ALTER TABLE entmvt
    ADD COLUMN IF NOT EXISTS multi boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS parite numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS frais numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS no_entcde bigint,
    ADD COLUMN IF NOT EXISTS no_entech bigint,
    ADD COLUMN IF NOT EXISTS annulation boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS etiquette integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS prixmodif integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS note text DEFAULT '',
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE ligmvt
    ADD COLUMN IF NOT EXISTS no_ligcde bigint,
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE detmvt
    ADD COLUMN IF NOT EXISTS pv_ht numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS frais numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_lcde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS metriqueqte numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS metriquepv numeric DEFAULT 0;

-- Payment schedule of a receipt
CREATE TABLE IF NOT EXISTS echeance (no_echeance bigserial PRIMARY KEY);
ALTER TABLE echeance
    ADD COLUMN IF NOT EXISTS no_entmvt bigint,
    ADD COLUMN IF NOT EXISTS date_ech timestamp,
    ADD COLUMN IF NOT EXISTS montant numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS regle numeric DEFAULT 0;

-- Store-to-store movements (transfers, internal orders, quotes, customer orders, retrocessions):
-- typeent holds the MetierMvt.TypeRealMvt bits, soustype the TypeUniversalMvt.
ALTER TABLE mvtmagasin
    ADD COLUMN IF NOT EXISTS no_mvtent bigint,
    ADD COLUMN IF NOT EXISTS typeent integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS soustype integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS code_ent bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS no_magasinlien bigint,
    ADD COLUMN IF NOT EXISTS no_fournisseur bigint,
    ADD COLUMN IF NOT EXISTS no_entcde bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS date_ent timestamp,
    ADD COLUMN IF NOT EXISTS date_validation timestamp,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS coef_pa numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS no_ancien bigint,
    ADD COLUMN IF NOT EXISTS annulation boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS etiquette integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE mvtlig
    ADD COLUMN IF NOT EXISTS code_ligne bigint,
    ADD COLUMN IF NOT EXISTS tag text DEFAULT '';
ALTER TABLE mvtdet
    ADD COLUMN IF NOT EXISTS qt_cde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_ann integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvttc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvht numeric DEFAULT 0;
CREATE TABLE IF NOT EXISTS mvtmagasinlien (no_mvtmagasinlien bigserial PRIMARY KEY);
ALTER TABLE mvtmagasinlien
    ADD COLUMN IF NOT EXISTS no_mvtmagasinref bigint,
    ADD COLUMN IF NOT EXISTS no_mvtmagasinvers bigint,
    ADD COLUMN IF NOT EXISTS t_lastmodif timestamp DEFAULT now();

-- Invoices of transfers
CREATE TABLE IF NOT EXISTS facture (no_facture bigserial PRIMARY KEY);
ALTER TABLE facture
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_mvtmagasin bigint;
