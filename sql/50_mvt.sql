-- Stock movements (023_Mouvements, norteRo.Metier.Mouvement, and the server-side treatments of 022):
-- supplier orders (entcde, ligcde, detcde), receipts and other stock slips (entmvt, ligmvt, detmvt),
-- store movements (mvtmagasin, mvtlig, mvtdet), transfers between stores (enttra, ligtra, dettra), the
-- model data the movement lines show, and the triggers that keep the lines' and headers' totals.
-- Functions: array_accum (aggregate into an array), sdiv (safe division).
CREATE OR REPLACE FUNCTION sdiv(a numeric, b numeric) RETURNS numeric
    LANGUAGE sql IMMUTABLE AS $$ SELECT CASE WHEN $2 IS NULL OR $2 = 0 THEN 0 ELSE $1 / $2 END $$;

CREATE AGGREGATE array_accum (anycompatible) (sfunc = array_append, stype = anycompatiblearray, initcond = '{}');

-- Model data that the movement lines show (modele.no_saison, no_classification, no_categorieN)
CREATE TABLE saison (no_saison bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE classification (no_classification bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE categorie1 (no_categorie1 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE categorie2 (no_categorie2 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE categorie3 (no_categorie3 bigserial PRIMARY KEY, libelle text DEFAULT '');
CREATE TABLE categorie4 (no_categorie4 bigserial PRIMARY KEY, libelle text DEFAULT '');

-- Supplier orders
CREATE TABLE entcde (
    no_entcde bigserial PRIMARY KEY,
    no_fournisseur bigint,
    code_ent bigint,
    no_magasin bigint,
    no_collection bigint,
    libelle text DEFAULT '',
    date_ent timestamp,
    quarantaine integer DEFAULT 0,
    -- Supplier orders: header state, links, cancellation; detail sale price without tax
    flag_type integer DEFAULT 0,
    maj integer DEFAULT 0,
    coef_pa numeric DEFAULT 1,
    multi boolean DEFAULT false,
    entmulti bigint,
    no_entcdelien bigint,
    date_liv timestamp,
    annulation boolean DEFAULT false,
    etiquette integer DEFAULT 0,
    note text DEFAULT '',
    tag text DEFAULT '',
    -- Movement utilities (023_Mouvements Utilitaires/AddUtilitaires: reversal and copy of slips,
    -- SuppressionDesNegatif of unfinished slips): columns their SQL reads.
    parite numeric DEFAULT 1,
    no_double_monnaie bigint,
    -- Supplier orders and receipts: header memo, totals of lines and headers (kept from the details)
    memo text DEFAULT '',
    qt_cde integer DEFAULT 0,
    qt_liv integer DEFAULT 0,
    qt_ann integer DEFAULT 0,
    pa numeric DEFAULT 0,
    patheo_liv numeric DEFAULT 0,
    patheo_ann numeric DEFAULT 0,
    pv numeric DEFAULT 0
);

CREATE TABLE ligcde (
    no_ligcde bigserial PRIMARY KEY,
    no_entcde bigint,
    no_critmod bigint,
    date_liv timestamp,
    quarantaine integer DEFAULT 0,
    -- Supplier orders: header state, links, cancellation; detail sale price without tax
    code_ligne bigint,
    ligmulti bigint,
    tag text DEFAULT '',
    -- Read by the movement utilities (023 Utilitaires: reversal, copy, SuppressionDesNegatif).
    flag integer DEFAULT 0,
    -- Order and receipt lines as their line lists read them (LignesCommande, LignesReception)
    qt_cde integer DEFAULT 0,
    qt_liv integer DEFAULT 0,
    qt_ann integer DEFAULT 0,
    qtreel_liv integer DEFAULT 0,
    pa numeric DEFAULT 0,
    patheo_ann numeric DEFAULT 0,
    pv numeric DEFAULT 0,
    pvht numeric DEFAULT 0,
    -- Supplier orders and receipts: header memo, totals of lines and headers (kept from the details)
    patheo_liv numeric DEFAULT 0
);

CREATE TABLE detcde (
    no_detcde bigserial PRIMARY KEY,
    no_ligcde bigint,
    no_article bigint,
    qt_cde integer DEFAULT 0,
    qt_liv integer DEFAULT 0,
    qt_ann integer DEFAULT 0,
    pa numeric DEFAULT 0,
    pa_hc numeric DEFAULT 0,
    pa2 numeric DEFAULT 0,
    pa_hc2 numeric DEFAULT 0,
    pv numeric DEFAULT 0,
    pv2 numeric DEFAULT 0,
    taxe1 numeric DEFAULT 0,
    taxe2 numeric DEFAULT 0,
    -- Supplier orders: header state, links, cancellation; detail sale price without tax
    pv_ht numeric DEFAULT 0,
    -- Read by the movement utilities (023 Utilitaires: reversal, copy, SuppressionDesNegatif).
    metriqueqte integer DEFAULT 0,
    metriquepv integer DEFAULT 0
);

-- Stock-movement slips (entmvt header with its code and multi number, ligmvt model lines, detmvt article details)
CREATE TABLE entmvt (
    no_entmvt bigserial PRIMARY KEY,
    no_collection bigint,
    no_magasin bigint,
    no_double_monnaie bigint,
    no_fournisseur bigint,
    libelle text DEFAULT '',
    date_ent timestamp,
    flag_type integer DEFAULT 0,
    coef_pa numeric DEFAULT 1,
    maj integer DEFAULT 0,
    flag integer DEFAULT 0,
    code_ent bigint,
    entmulti bigint,
    pa numeric DEFAULT 0,
    quarantaine integer DEFAULT 0,
    -- Receipts and other stock slips
    multi boolean DEFAULT false,
    parite numeric DEFAULT 1,
    frais numeric DEFAULT 0,
    no_entcde bigint,
    no_entech bigint,
    annulation boolean DEFAULT false,
    etiquette integer DEFAULT 0,
    prixmodif integer DEFAULT 0,
    note text DEFAULT '',
    tag text DEFAULT '',
    -- Read by the movement utilities (023 Utilitaires: reversal, copy, SuppressionDesNegatif).
    t_lastmodif timestamp DEFAULT now(),
    -- Supplier orders and receipts: header memo, totals of lines and headers (kept from the details)
    memo text DEFAULT '',
    qt_liv integer DEFAULT 0
);

CREATE TABLE ligmvt (
    no_ligmvt bigserial PRIMARY KEY,
    no_entmvt bigint,
    no_critmod bigint,
    code_ligne bigint,
    ligmulti bigint,
    quarantaine integer DEFAULT 0,
    -- Receipts and other stock slips
    no_ligcde bigint,
    flag integer DEFAULT 0,
    tag text DEFAULT '',
    -- Order and receipt lines as their line lists read them (LignesCommande, LignesReception)
    qt_liv integer DEFAULT 0,
    pa numeric DEFAULT 0,
    pv numeric DEFAULT 0,
    pvht numeric DEFAULT 0
);

CREATE TABLE detmvt (
    no_detmvt bigserial PRIMARY KEY,
    no_ligmvt bigint,
    no_article bigint,
    qt_liv integer DEFAULT 0,
    pa_hc numeric DEFAULT 0,
    pa numeric DEFAULT 0,
    pv numeric DEFAULT 0,
    pa_hc2 numeric DEFAULT 0,
    pa2 numeric DEFAULT 0,
    pv2 numeric DEFAULT 0,
    taxe1 numeric DEFAULT 0,
    taxe2 numeric DEFAULT 0,
    flag_type integer DEFAULT 0,
    quarantaine integer DEFAULT 0,
    -- Receipts and other stock slips
    pv_ht numeric DEFAULT 0,
    frais numeric DEFAULT 0,
    qt_lcde integer DEFAULT 0,
    metriqueqte numeric DEFAULT 0,
    metriquepv numeric DEFAULT 0,
    -- Read by the movement utilities (023 Utilitaires: reversal, copy, SuppressionDesNegatif).
    no_detcde bigint
);

-- Payment schedule of a receipt
CREATE TABLE echeance (
    no_echeance bigserial PRIMARY KEY,
    no_entmvt bigint,
    date_ech timestamp,
    montant numeric DEFAULT 0,
    regle numeric DEFAULT 0
);

-- Store stock movements (entries and exits, sens/t_sens +1 or -1)
CREATE TABLE mvtmagasin (
    no_mvtmagasin bigserial PRIMARY KEY,
    no_magasin bigint,
    datevaleur timestamp,
    sens integer DEFAULT 1,
    quarantaine integer DEFAULT 0,
    -- Store-to-store movements (transfers, internal orders, quotes, customer orders, retrocessions):
    -- typeent holds the MetierMvt.TypeRealMvt bits, soustype the TypeUniversalMvt.
    no_mvtent bigint,
    typeent integer DEFAULT 0,
    soustype integer DEFAULT 0,
    code_ent bigint,
    no_collection bigint,
    no_magasinlien bigint,
    no_fournisseur bigint,
    no_entcde bigint,
    libelle text DEFAULT '',
    date_ent timestamp,
    date_validation timestamp,
    maj integer DEFAULT 0,
    coef_pa numeric DEFAULT 1,
    no_ancien bigint,
    annulation boolean DEFAULT false,
    etiquette integer DEFAULT 0,
    tag text DEFAULT '',
    -- Read by the movement utilities (023 Utilitaires: reversal, copy, SuppressionDesNegatif).
    t_lastmodif timestamp DEFAULT now(),
    -- Movement entry wizard (023 Mvt/): settings of a movement kept on its header mvtmagasin.
    no_membre bigint,
    coef_pa_cde numeric DEFAULT 0,
    frais numeric DEFAULT 0,
    frais_coef numeric,
    textinfo text DEFAULT '',
    tarification integer DEFAULT 0,
    politique integer DEFAULT 0,
    politiquepa integer DEFAULT 0,
    politiquepv integer DEFAULT 0,
    negatif boolean DEFAULT false,
    pcmanuel boolean DEFAULT false,
    pvmanuel boolean DEFAULT false,
    autocoef boolean DEFAULT false,
    typedefaut boolean DEFAULT false
);

CREATE TABLE mvtlig (
    no_mvtlig bigserial PRIMARY KEY,
    no_mvtmagasin bigint,
    no_critmod bigint,
    -- Store-to-store movements (023 MetierMvt).
    code_ligne bigint,
    tag text DEFAULT '',
    -- Line totals of a movement (the list of the movement's lines).
    t_qt_cde integer DEFAULT 0,
    t_pa_cde numeric DEFAULT 0,
    t_pvttc_cde numeric DEFAULT 0,
    t_pvht_cde numeric DEFAULT 0,
    -- The export of transfer invoices (036 TacheExportFact).
    datevaleur timestamp
);

CREATE TABLE mvtdet (
    no_mvtdet bigserial PRIMARY KEY,
    no_mvtlig bigint,
    no_article bigint,
    qt_mvt integer DEFAULT 0,
    paht numeric DEFAULT 0,
    t_sens integer DEFAULT 1,
    -- Store-to-store movements (023 MetierMvt).
    qt_cde integer DEFAULT 0,
    qt_ann integer DEFAULT 0,
    pvttc numeric DEFAULT 0,
    pvht numeric DEFAULT 0,
    -- The export of transfer invoices (036 TacheExportFact).
    t_taxe1 numeric DEFAULT 1
);

CREATE TABLE mvtmagasinlien (
    no_mvtmagasinlien bigserial PRIMARY KEY,
    no_mvtmagasinref bigint,
    no_mvtmagasinvers bigint,
    t_lastmodif timestamp DEFAULT now()
);

-- Transfers between stores (023 EnteteTransfert, LignesTransfert, SaisieManuelle, MAJTransfert and
-- the server treatment "TRAITMENT MAJTransfert"): header enttra, model lines ligtra, size details dettra.
CREATE TABLE enttra (
    no_enttra bigserial PRIMARY KEY,
    code_ent bigint,
    no_collection bigint,
    libelle text DEFAULT '',
    date_ent timestamp,
    coef_pa numeric DEFAULT 1,
    typetra integer DEFAULT 0,
    optra integer DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE ligtra (
    no_ligtra bigserial PRIMARY KEY,
    no_enttra bigint,
    code_ligne bigint,
    no_critmod bigint,
    no_magasind bigint,
    no_magasinc bigint,
    qt_d integer DEFAULT 0,
    qt_a integer DEFAULT 0,
    qt_t integer DEFAULT 0,
    pad numeric DEFAULT 0,
    pac numeric DEFAULT 0,
    pvd numeric DEFAULT 0,
    pvc numeric DEFAULT 0,
    maj integer DEFAULT 0,
    tag integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE dettra (
    no_dettra bigserial PRIMARY KEY,
    no_ligtra bigint,
    no_libtaille bigint,
    no_articled bigint,
    no_articlec bigint,
    qt_d integer DEFAULT 0,
    qt_a integer DEFAULT 0,
    qt_t integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

-- Transfer options per pair of stores (empty stores: the default rule)
CREATE TABLE optiontra (
    no_optiontra bigserial PRIMARY KEY,
    no_magasind bigint,
    no_magasinc bigint,
    usechgprix boolean DEFAULT false
);

-- Restocking priorities: one code per variant (critmod), the store codes in order ("12.7.30").
CREATE TABLE prioreappro (
    no_prioreappro bigserial PRIMARY KEY,
    no_critmod bigint UNIQUE,
    code_reappro text DEFAULT ''
);

-- Line totals of a movement (mvtlig.t_*_cde), kept from its details.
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
CREATE TRIGGER b2_mvtlig_totaux AFTER INSERT OR UPDATE OR DELETE ON mvtdet
    FOR EACH ROW EXECUTE PROCEDURE b2_mvtlig_totaux();

-- A movement written by the wizard is its own entry (no_mvtent): its lines are found by it.
CREATE OR REPLACE FUNCTION b2_mvtmagasin_mvtent() RETURNS trigger AS $$
BEGIN
    IF NEW.no_mvtent IS NULL THEN NEW.no_mvtent := NEW.no_mvtmagasin; END IF;
    RETURN NEW;
END $$ LANGUAGE plpgsql;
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
CREATE TRIGGER b2_critmod_cde AFTER INSERT OR UPDATE OR DELETE ON detcde
    FOR EACH ROW EXECUTE PROCEDURE b2_critmod_cde();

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
CREATE TRIGGER detcde_totaux AFTER INSERT OR UPDATE OR DELETE ON detcde FOR EACH ROW EXECUTE PROCEDURE detcde_totaux();

CREATE OR REPLACE FUNCTION ligcde_entcde_totaux() RETURNS trigger AS $$
BEGIN
    IF TG_OP <> 'INSERT' THEN PERFORM entcde_totaux(OLD.no_entcde); END IF;
    IF TG_OP <> 'DELETE' THEN PERFORM entcde_totaux(NEW.no_entcde); END IF;
    RETURN NULL;
END;
$$ LANGUAGE plpgsql;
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
CREATE TRIGGER detmvt_totaux AFTER INSERT OR UPDATE OR DELETE ON detmvt FOR EACH ROW EXECUTE PROCEDURE detmvt_totaux();
