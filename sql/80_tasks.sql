-- Scheduled tasks (004, 033, 035, 036): what their SQL calls (their columns on the shared tables are in
-- those tables' CREATE TABLE).
-- "date_vte + N" (TacheRalvemexVente): a timestamp plus a whole number of days, as date + integer.
CREATE FUNCTION timestamp_plus_jours(timestamp without time zone, integer) RETURNS timestamp without time zone
    LANGUAGE sql IMMUTABLE AS 'SELECT $1 + make_interval(days => $2)';

CREATE OPERATOR + (LEFTARG = timestamp without time zone, RIGHTARG = integer, FUNCTION = timestamp_plus_jours);

-- 035 customer exchange: a change of a customer's rows (membre, familleclient, adresses, carte, photo)
-- that does not set t_lastmaj itself dates the row now.
CREATE OR REPLACE FUNCTION t_lastmaj_maj() RETURNS trigger AS $$
BEGIN
    IF NEW.t_lastmaj IS NOT DISTINCT FROM OLD.t_lastmaj THEN
        NEW.t_lastmaj := now();
    END IF;
    RETURN NEW;
END;
$$ LANGUAGE plpgsql;

CREATE TRIGGER membre_t_lastmaj BEFORE UPDATE ON membre FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
CREATE TRIGGER familleclient_t_lastmaj BEFORE UPDATE ON familleclient FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
CREATE TRIGGER adresses_t_lastmaj BEFORE UPDATE ON adresses FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
CREATE TRIGGER carte_t_lastmaj BEFORE UPDATE ON carte FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();
CREATE TRIGGER photo_t_lastmaj BEFORE UPDATE ON photo FOR EACH ROW EXECUTE PROCEDURE t_lastmaj_maj();

-- 036 TacheExportFact: the invoices (facture) of stock transfers between shops (mvtmagasin and its lines), with the
-- shops' and the companies' accounts (cpt_compte, by family through cpt_liencomptarfs), and their articles.
CREATE TABLE mvtmagasinfacture (
    no_mvtmagasinfacture bigserial PRIMARY KEY,
    no_mvtmagasin bigint,
    no_facture bigint
);

CREATE TABLE cpt_compte (
    no_cpt_compte bigserial PRIMARY KEY,
    compte text DEFAULT '',
    no_magasin bigint,
    no_societe bigint,
    sens integer DEFAULT 0,
    lien integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE cpt_liencomptarfs (
    no_cpt_liencomptarfs bigserial PRIMARY KEY,
    no_cpt_compte bigint,
    no_sous_famille bigint
);

-- The shops as the issuing (c) and the receiving (d) side of a transfer.
CREATE OR REPLACE VIEW _view_magasinc AS SELECT no_magasin AS no_magasinc, no_societe, nom, code_magasin FROM magasin;

CREATE OR REPLACE VIEW _view_magasind AS SELECT no_magasin AS no_magasind, no_societe, nom, code_magasin FROM magasin;
