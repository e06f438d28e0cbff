-- Movement wizard (023_Mouvements Mvt/SaisieMvt, BlockListeLigneMVT) and order validation
-- (Mvt/SaisieMvtCde): columns their lists read, and the totals the lists show.

-- Lists of models join these; the model list shows the stock / order marks of each model.
ALTER TABLE critmod
    ADD COLUMN IF NOT EXISTS no_saison bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS t_n_artenstock integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_n_artencde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_n_artenalerte integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_n_artavecstockmin integer DEFAULT 0;
ALTER TABLE modele
    ADD COLUMN IF NOT EXISTS no_sous_famille bigint,
    ADD COLUMN IF NOT EXISTS no_marque bigint,
    ADD COLUMN IF NOT EXISTS no_categorie1 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie2 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie3 bigint,
    ADD COLUMN IF NOT EXISTS no_categorie4 bigint;
CREATE TABLE IF NOT EXISTS niveau1 (no_niveau1 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS niveau2 (no_niveau2 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS niveau3 (no_niveau3 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE IF NOT EXISTS niveau4 (no_niveau4 bigserial PRIMARY KEY, libelle text DEFAULT '');

-- Line totals of a movement (the list of the movement's lines).
ALTER TABLE mvtlig
    ADD COLUMN IF NOT EXISTS t_qt_cde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_pa_cde numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_pvttc_cde numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_pvht_cde numeric DEFAULT 0;
ALTER TABLE mvtdet
    ADD COLUMN IF NOT EXISTS paht numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvttc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvht numeric DEFAULT 0;

CREATE OR REPLACE FUNCTION b2_mvtlig_totaux() RETURNS trigger AS $$
DECLARE
    lig bigint;
BEGIN
    IF TG_OP = 'DELETE' THEN lig := OLD.no_mvtlig; ELSE lig := NEW.no_mvtlig; END IF;
    UPDATE mvtlig SET
        t_qt_cde = coalesce((SELECT sum(qt_mvt) FROM mvtdet WHERE no_mvtlig = lig), 0),
        t_pa_cde = coalesce((SELECT sum(qt_mvt * coalesce(paht, 0)) FROM mvtdet WHERE no_mvtlig = lig), 0),
        t_pvttc_cde = coalesce((SELECT sum(qt_mvt * coalesce(pvttc, 0)) FROM mvtdet WHERE no_mvtlig = lig), 0),
        t_pvht_cde = coalesce((SELECT sum(qt_mvt * coalesce(pvht, 0)) FROM mvtdet WHERE no_mvtlig = lig), 0)
    WHERE no_mvtlig = lig;
    RETURN NULL;
END $$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS b2_mvtlig_totaux ON mvtdet;
CREATE TRIGGER b2_mvtlig_totaux AFTER INSERT OR UPDATE OR DELETE ON mvtdet
    FOR EACH ROW EXECUTE PROCEDURE b2_mvtlig_totaux();

-- A movement written by the wizard is its own entry (no_mvtent): its lines are found by it.
CREATE OR REPLACE FUNCTION b2_mvtmagasin_mvtent() RETURNS trigger AS $$
BEGIN
    IF NEW.no_mvtent IS NULL THEN NEW.no_mvtent := NEW.no_mvtmagasin; END IF;
    RETURN NEW;
END $$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS b2_mvtmagasin_mvtent ON mvtmagasin;
CREATE TRIGGER b2_mvtmagasin_mvtent BEFORE INSERT ON mvtmagasin
    FOR EACH ROW EXECUTE PROCEDURE b2_mvtmagasin_mvtent();

-- Stock mark of a model: number of its articles in stock, -1 when one is negative.
CREATE OR REPLACE FUNCTION b2_critmod_stock() RETURNS trigger AS $$
BEGIN
    UPDATE critmod SET t_n_artenstock = (
        SELECT CASE WHEN bool_or(stock < 0) THEN -1 ELSE count(*) FILTER (WHERE stock > 0) END
        FROM article WHERE no_critmod = NEW.no_critmod)
    WHERE no_critmod = NEW.no_critmod;
    RETURN NULL;
END $$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS b2_critmod_stock ON article;
CREATE TRIGGER b2_critmod_stock AFTER INSERT OR UPDATE OF stock, no_critmod ON article
    FOR EACH ROW EXECUTE PROCEDURE b2_critmod_stock();

-- Order mark of a model: number of its articles still on order.
CREATE OR REPLACE FUNCTION b2_critmod_cde() RETURNS trigger AS $$
DECLARE
    crit bigint;
BEGIN
    SELECT no_critmod INTO crit FROM ligcde WHERE no_ligcde = (CASE WHEN TG_OP = 'DELETE' THEN OLD.no_ligcde ELSE NEW.no_ligcde END);
    IF crit IS NOT NULL THEN
        UPDATE critmod SET t_n_artencde = (
            SELECT count(DISTINCT d.no_article) FROM detcde AS d JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde)
            WHERE l.no_critmod = crit AND d.qt_cde - d.qt_liv - d.qt_ann > 0)
        WHERE no_critmod = crit;
    END IF;
    RETURN NULL;
END $$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS b2_critmod_cde ON detcde;
CREATE TRIGGER b2_critmod_cde AFTER INSERT OR UPDATE OR DELETE ON detcde
    FOR EACH ROW EXECUTE PROCEDURE b2_critmod_cde();
