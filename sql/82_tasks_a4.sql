-- Tasks of 035 (customer exchange between shops) and 036 (Sage export).
SET client_min_messages = warning;

-- 035 TacheImportClient reads the card types out of quarantine.
ALTER TABLE typecarte ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Date of the last change of a customer's rows: TacheExportClient writes the most recent one with each
-- customer, TacheImportClient skips a customer whose local date is as recent and sets the source's date.
ALTER TABLE membre ADD COLUMN IF NOT EXISTS t_lastmaj timestamp DEFAULT now();
ALTER TABLE familleclient ADD COLUMN IF NOT EXISTS t_lastmaj timestamp DEFAULT now();
ALTER TABLE adresses ADD COLUMN IF NOT EXISTS t_lastmaj timestamp DEFAULT now();
ALTER TABLE carte ADD COLUMN IF NOT EXISTS t_lastmaj timestamp DEFAULT now();
ALTER TABLE photo ADD COLUMN IF NOT EXISTS t_lastmaj timestamp DEFAULT now();

-- A change that does not set t_lastmaj itself dates the row now.
CREATE OR REPLACE FUNCTION t_lastmaj_maj() RETURNS trigger AS $$
BEGIN
    IF NEW.t_lastmaj IS NOT DISTINCT FROM OLD.t_lastmaj THEN
        NEW.t_lastmaj := now();
    END IF;
    RETURN NEW;
END;
$$ LANGUAGE plpgsql;

DROP TRIGGER IF EXISTS membre_t_lastmaj ON membre;
CREATE TRIGGER membre_t_lastmaj BEFORE UPDATE ON membre FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
DROP TRIGGER IF EXISTS familleclient_t_lastmaj ON familleclient;
CREATE TRIGGER familleclient_t_lastmaj BEFORE UPDATE ON familleclient FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
DROP TRIGGER IF EXISTS adresses_t_lastmaj ON adresses;
CREATE TRIGGER adresses_t_lastmaj BEFORE UPDATE ON adresses FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
DROP TRIGGER IF EXISTS carte_t_lastmaj ON carte;
CREATE TRIGGER carte_t_lastmaj BEFORE UPDATE ON carte FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
DROP TRIGGER IF EXISTS photo_t_lastmaj ON photo;
CREATE TRIGGER photo_t_lastmaj BEFORE UPDATE ON photo FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();

-- 036 TacheExportFact: the invoices (facture) of stock transfers between shops (mvtmagasin and its lines), with the
-- shops' and the companies' accounts (cpt_compte, by family through cpt_liencomptarfs), and their articles.
ALTER TABLE facture
    ADD COLUMN IF NOT EXISTS datecreation timestamp DEFAULT now(),
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_magasine bigint,
    ADD COLUMN IF NOT EXISTS no_societe bigint;
CREATE TABLE IF NOT EXISTS mvtmagasinfacture (
    no_mvtmagasinfacture bigserial PRIMARY KEY,
    no_mvtmagasin bigint,
    no_facture bigint
);
ALTER TABLE mvtmagasin
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_magasinlien bigint,
    ADD COLUMN IF NOT EXISTS datevaleur timestamp;
ALTER TABLE mvtlig
    ADD COLUMN IF NOT EXISTS no_mvtmagasin bigint,
    ADD COLUMN IF NOT EXISTS datevaleur timestamp;
ALTER TABLE mvtdet
    ADD COLUMN IF NOT EXISTS no_mvtlig bigint,
    ADD COLUMN IF NOT EXISTS no_article bigint,
    ADD COLUMN IF NOT EXISTS qt_mvt numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvht numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_taxe1 numeric DEFAULT 1;
ALTER TABLE article
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_lastmodif timestamp DEFAULT now();
ALTER TABLE modele
    ADD COLUMN IF NOT EXISTS no_marque bigint,
    ADD COLUMN IF NOT EXISTS no_categorie1 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie2 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie3 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie4 bigint;
ALTER TABLE marque ADD COLUMN IF NOT EXISTS nom text DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_societe bigint;
CREATE TABLE IF NOT EXISTS cpt_compte (
    no_cpt_compte bigserial PRIMARY KEY,
    compte text DEFAULT '',
    no_magasin bigint,
    no_societe bigint,
    sens integer DEFAULT 0,
    lien integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);
CREATE TABLE IF NOT EXISTS cpt_liencomptarfs (
    no_cpt_liencomptarfs bigserial PRIMARY KEY,
    no_cpt_compte bigint,
    no_sous_famille bigint
);
-- The shops as the issuing (c) and the receiving (d) side of a transfer.
CREATE OR REPLACE VIEW _view_magasinc AS SELECT no_magasin AS no_magasinc, no_societe, nom, code_magasin FROM magasin;
CREATE OR REPLACE VIEW _view_magasind AS SELECT no_magasin AS no_magasind, no_societe, nom, code_magasin FROM magasin;
