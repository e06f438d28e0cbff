-- Server-side treatments (022 MAJ* barcode files, MAJVTE sales repost, 006 back-rebate): the tables
-- they read and write. The columns they read on the shared tables (article, magasin, critmod, modele, taxe,
-- tauxtaxe, parites, entvte, detvte) are in those tables' CREATE TABLE (20_tables.sql); the orders,
-- receipts and store movements they write are in 50_mvt.sql.

-- Suppliers, brands, collections
CREATE TABLE fournisseur (
    no_fournisseur bigserial PRIMARY KEY,
    nom text DEFAULT '',
    affiliation boolean DEFAULT false,
    quarantaine integer DEFAULT 0,
    -- Supplier priority for internal orders (023 transfers)
    priorite integer DEFAULT 0
);

CREATE TABLE marque (
    no_marque bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    no_fournisseur bigint,
    quarantaine integer DEFAULT 0,
    -- The export of transfer invoices (036 TacheExportFact).
    nom text DEFAULT ''
);

CREATE TABLE lienfourmarque (no_marque bigint, no_fournisseur bigint);

CREATE TABLE collection (
    no_collection bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0,
    -- Stock card (024 FicheStock): the start date of a collection (sales counted "since the collection").
    date_debut timestamp
);

-- Barcode reading files: receipt (entrecbar/reccode, lienrecbar to orders), supplier return (entmvtbar/mvtcode), price change (entprixbar/prixcode)
CREATE TABLE entrecbar (
    no_entrecbar bigserial PRIMARY KEY,
    date timestamp,
    no_magasin bigint,
    no_collection bigint,
    libelle text DEFAULT '',
    coef_pa numeric DEFAULT 1,
    flag integer DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE reccode (
    no_reccode bigserial PRIMARY KEY,
    no_entrecbar bigint,
    code text DEFAULT '',
    qte_d integer DEFAULT 0,
    qte_m integer DEFAULT 0,
    pa numeric DEFAULT 0,
    pv numeric DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE lienrecbar (no_entrecbar bigint, no_entcde bigint);

CREATE TABLE entmvtbar (
    no_entmvtbar bigserial PRIMARY KEY,
    date timestamp,
    no_magasin bigint,
    no_collection bigint,
    libelle text DEFAULT '',
    flag integer DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE mvtcode (
    no_mvtcode bigserial PRIMARY KEY,
    no_entmvtbar bigint,
    code text DEFAULT '',
    qte_d integer DEFAULT 0,
    qte_m integer DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE entprixbar (
    no_entprixbar bigserial PRIMARY KEY,
    date timestamp,
    no_magasin bigint,
    no_collection bigint,
    libelle text DEFAULT '',
    flag integer DEFAULT 0,
    no_soldeentete bigint,
    ndemarque integer DEFAULT 1,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE prixcode (
    no_prixcode bigserial PRIMARY KEY,
    no_entprixbar bigint,
    code text DEFAULT '',
    pv numeric DEFAULT 0,
    maj integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

-- Purchase plan: quantities and values per model, store and size, ordered (cde) and moved (mvt).
CREATE TABLE plantachat (
    no_magasin bigint,
    no_critmod bigint,
    no_collection bigint,
    date timestamp,
    no_libtaille bigint,
    qte_mvt integer DEFAULT 0,
    pa_mvt numeric DEFAULT 0,
    qte_cde integer DEFAULT 0,
    pa_cde numeric DEFAULT 0
);
