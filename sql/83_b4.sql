-- Supplier orders and receipts: header memo, totals of lines and headers (kept from the details)

ALTER TABLE entcde
    ADD COLUMN IF NOT EXISTS memo text DEFAULT '',
    ADD COLUMN IF NOT EXISTS qt_cde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_ann integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS patheo_liv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS patheo_ann numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0;
ALTER TABLE ligcde
    ADD COLUMN IF NOT EXISTS patheo_liv numeric DEFAULT 0;
ALTER TABLE entmvt
    ADD COLUMN IF NOT EXISTS memo text DEFAULT '',
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0;

-- Order line totals from its details (prices are unit prices), header totals from its lines.
CREATE OR REPLACE FUNCTION ligcde_totaux(p_no_ligcde bigint) RETURNS void AS $$
    UPDATE ligcde SET
        qt_cde = t.qc, qt_liv = t.ql, qt_ann = t.qa, pa = t.pa, patheo_liv = t.pl, patheo_ann = t.pan, pv = t.pv, pvht = t.pvht
    FROM (SELECT COALESCE(SUM(qt_cde), 0) AS qc, COALESCE(SUM(qt_liv), 0) AS ql, COALESCE(SUM(qt_ann), 0) AS qa,
                 COALESCE(SUM(qt_cde * pa), 0) AS pa, COALESCE(SUM(qt_liv * pa), 0) AS pl, COALESCE(SUM(qt_ann * pa), 0) AS pan,
                 COALESCE(SUM(qt_cde * pv), 0) AS pv, COALESCE(SUM(qt_cde * pv_ht), 0) AS pvht
          FROM detcde WHERE no_ligcde = p_no_ligcde) AS t
    WHERE no_ligcde = p_no_ligcde;
$$ LANGUAGE sql;

CREATE OR REPLACE FUNCTION entcde_totaux(p_no_entcde bigint) RETURNS void AS $$
    UPDATE entcde SET
        qt_cde = t.qc, qt_liv = t.ql, qt_ann = t.qa, pa = t.pa, patheo_liv = t.pl, patheo_ann = t.pan, pv = t.pv
    FROM (SELECT COALESCE(SUM(qt_cde), 0) AS qc, COALESCE(SUM(qt_liv), 0) AS ql, COALESCE(SUM(qt_ann), 0) AS qa,
                 COALESCE(SUM(pa), 0) AS pa, COALESCE(SUM(patheo_liv), 0) AS pl, COALESCE(SUM(patheo_ann), 0) AS pan,
                 COALESCE(SUM(pv), 0) AS pv
          FROM ligcde WHERE no_entcde = p_no_entcde) AS t
    WHERE no_entcde = p_no_entcde;
$$ LANGUAGE sql;

CREATE OR REPLACE FUNCTION detcde_totaux() RETURNS trigger AS $$
BEGIN
    IF TG_OP <> 'INSERT' THEN PERFORM ligcde_totaux(OLD.no_ligcde); END IF;
    IF TG_OP <> 'DELETE' THEN PERFORM ligcde_totaux(NEW.no_ligcde); END IF;
    RETURN NULL;
END;
$$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS detcde_totaux ON detcde;
CREATE TRIGGER detcde_totaux AFTER INSERT OR UPDATE OR DELETE ON detcde FOR EACH ROW EXECUTE PROCEDURE detcde_totaux();

CREATE OR REPLACE FUNCTION ligcde_entcde_totaux() RETURNS trigger AS $$
BEGIN
    IF TG_OP <> 'INSERT' THEN PERFORM entcde_totaux(OLD.no_entcde); END IF;
    IF TG_OP <> 'DELETE' THEN PERFORM entcde_totaux(NEW.no_entcde); END IF;
    RETURN NULL;
END;
$$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS ligcde_entcde_totaux ON ligcde;
CREATE TRIGGER ligcde_entcde_totaux AFTER INSERT OR UPDATE OF no_entcde, qt_cde, qt_liv, qt_ann, pa, patheo_liv, patheo_ann, pv OR DELETE ON ligcde
    FOR EACH ROW EXECUTE PROCEDURE ligcde_entcde_totaux();

-- Receipt line totals from its details, header quantity and purchase total from its lines.
CREATE OR REPLACE FUNCTION detmvt_totaux() RETURNS trigger AS $$
DECLARE
    l bigint;
BEGIN
    FOREACH l IN ARRAY ARRAY[CASE WHEN TG_OP <> 'INSERT' THEN OLD.no_ligmvt END, CASE WHEN TG_OP <> 'DELETE' THEN NEW.no_ligmvt END] LOOP
        CONTINUE WHEN l IS NULL;
        UPDATE ligmvt SET qt_liv = t.ql, pa = t.pa, pv = t.pv, pvht = t.pvht
        FROM (SELECT COALESCE(SUM(qt_liv), 0) AS ql, COALESCE(SUM(qt_liv * pa), 0) AS pa, COALESCE(SUM(qt_liv * pv), 0) AS pv,
                     COALESCE(SUM(qt_liv * pv_ht), 0) AS pvht FROM detmvt WHERE no_ligmvt = l) AS t
        WHERE no_ligmvt = l;
        UPDATE entmvt SET qt_liv = (SELECT COALESCE(SUM(qt_liv), 0) FROM ligmvt WHERE no_entmvt = entmvt.no_entmvt),
                          pa = (SELECT COALESCE(SUM(pa), 0) FROM ligmvt WHERE no_entmvt = entmvt.no_entmvt)
        WHERE no_entmvt = (SELECT no_entmvt FROM ligmvt WHERE no_ligmvt = l);
    END LOOP;
    RETURN NULL;
END;
$$ LANGUAGE plpgsql;
DROP TRIGGER IF EXISTS detmvt_totaux ON detmvt;
CREATE TRIGGER detmvt_totaux AFTER INSERT OR UPDATE OR DELETE ON detmvt FOR EACH ROW EXECUTE PROCEDURE detmvt_totaux();
