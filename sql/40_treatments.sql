-- Server-side treatments (022 MAJ* barcode files, MAJVTE sales repost, 006 back-rebate): the tables
-- and columns they read and write. Shared tables get their missing columns added.
SET client_min_messages = warning;

-- Columns that the treatments read on the shared tables
CREATE TABLE IF NOT EXISTS article (no_article bigserial PRIMARY KEY);
ALTER TABLE article
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa_hc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pamp numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS premier_pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvb numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvd numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pve numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvf numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qvt integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS magasin (no_magasin bigserial PRIMARY KEY);
ALTER TABLE magasin
    ADD COLUMN IF NOT EXISTS no_pays bigint,
    ADD COLUMN IF NOT EXISTS no_double_monnaie bigint,
    ADD COLUMN IF NOT EXISTS t_nomsociete text DEFAULT '';

CREATE TABLE IF NOT EXISTS critmod (no_critmod bigserial PRIMARY KEY);
ALTER TABLE critmod
    ADD COLUMN IF NOT EXISTS pm boolean DEFAULT false;

CREATE TABLE IF NOT EXISTS modele (no_modele bigserial PRIMARY KEY);
ALTER TABLE modele
    ADD COLUMN IF NOT EXISTS no_marque bigint;

CREATE TABLE IF NOT EXISTS taxe (no_taxe bigserial PRIMARY KEY);
ALTER TABLE taxe
    ADD COLUMN IF NOT EXISTS ordre integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS tauxtaxe (no_tauxtaxe bigserial PRIMARY KEY);
ALTER TABLE tauxtaxe
    ADD COLUMN IF NOT EXISTS no_taxe bigint,
    ADD COLUMN IF NOT EXISTS date timestamp,
    ADD COLUMN IF NOT EXISTS date_debut timestamp,
    ADD COLUMN IF NOT EXISTS date_fin timestamp,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS parites (no_parites bigserial PRIMARY KEY);
ALTER TABLE parites
    ADD COLUMN IF NOT EXISTS parite numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 1,
    ADD COLUMN IF NOT EXISTS date_debut timestamp,
    ADD COLUMN IF NOT EXISTS date_fin timestamp;

CREATE TABLE IF NOT EXISTS entvte (no_entvte bigserial PRIMARY KEY);
ALTER TABLE entvte
    ADD COLUMN IF NOT EXISTS n_detail integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS n_maj integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS detvte (no_detvte bigserial PRIMARY KEY);
ALTER TABLE detvte
    ADD COLUMN IF NOT EXISTS date_vte timestamp;

-- Suppliers, brands, collections
CREATE TABLE IF NOT EXISTS fournisseur (no_fournisseur bigserial PRIMARY KEY);
ALTER TABLE fournisseur
    ADD COLUMN IF NOT EXISTS nom text DEFAULT '',
    ADD COLUMN IF NOT EXISTS affiliation boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS marque (no_marque bigserial PRIMARY KEY);
ALTER TABLE marque
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS no_fournisseur bigint,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS lienfourmarque ();
ALTER TABLE lienfourmarque
    ADD COLUMN IF NOT EXISTS no_marque bigint,
    ADD COLUMN IF NOT EXISTS no_fournisseur bigint;

CREATE TABLE IF NOT EXISTS collection (no_collection bigserial PRIMARY KEY);
ALTER TABLE collection
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Barcode reading files: receipt (entrecbar/reccode, lienrecbar to orders), supplier return (entmvtbar/mvtcode), price change (entprixbar/prixcode)
CREATE TABLE IF NOT EXISTS entrecbar (no_entrecbar bigserial PRIMARY KEY);
ALTER TABLE entrecbar
    ADD COLUMN IF NOT EXISTS date timestamp,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS coef_pa numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS reccode (no_reccode bigserial PRIMARY KEY);
ALTER TABLE reccode
    ADD COLUMN IF NOT EXISTS no_entrecbar bigint,
    ADD COLUMN IF NOT EXISTS code text DEFAULT '',
    ADD COLUMN IF NOT EXISTS qte_d integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qte_m integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS lienrecbar ();
ALTER TABLE lienrecbar
    ADD COLUMN IF NOT EXISTS no_entrecbar bigint,
    ADD COLUMN IF NOT EXISTS no_entcde bigint;

CREATE TABLE IF NOT EXISTS entmvtbar (no_entmvtbar bigserial PRIMARY KEY);
ALTER TABLE entmvtbar
    ADD COLUMN IF NOT EXISTS date timestamp,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS mvtcode (no_mvtcode bigserial PRIMARY KEY);
ALTER TABLE mvtcode
    ADD COLUMN IF NOT EXISTS no_entmvtbar bigint,
    ADD COLUMN IF NOT EXISTS code text DEFAULT '',
    ADD COLUMN IF NOT EXISTS qte_d integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qte_m integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS entprixbar (no_entprixbar bigserial PRIMARY KEY);
ALTER TABLE entprixbar
    ADD COLUMN IF NOT EXISTS date timestamp,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS no_soldeentete bigint,
    ADD COLUMN IF NOT EXISTS ndemarque integer DEFAULT 1,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS prixcode (no_prixcode bigserial PRIMARY KEY);
ALTER TABLE prixcode
    ADD COLUMN IF NOT EXISTS no_entprixbar bigint,
    ADD COLUMN IF NOT EXISTS code text DEFAULT '',
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Supplier orders
CREATE TABLE IF NOT EXISTS entcde (no_entcde bigserial PRIMARY KEY);
ALTER TABLE entcde
    ADD COLUMN IF NOT EXISTS no_fournisseur bigint,
    ADD COLUMN IF NOT EXISTS code_ent bigint,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS date_ent timestamp,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS ligcde (no_ligcde bigserial PRIMARY KEY);
ALTER TABLE ligcde
    ADD COLUMN IF NOT EXISTS no_entcde bigint,
    ADD COLUMN IF NOT EXISTS no_critmod bigint,
    ADD COLUMN IF NOT EXISTS date_liv timestamp,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS detcde (no_detcde bigserial PRIMARY KEY);
ALTER TABLE detcde
    ADD COLUMN IF NOT EXISTS no_ligcde bigint,
    ADD COLUMN IF NOT EXISTS no_article bigint,
    ADD COLUMN IF NOT EXISTS qt_cde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_ann integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa_hc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa_hc2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS taxe1 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS taxe2 numeric DEFAULT 0;

-- Stock-movement slips (entmvt header with its code and multi number, ligmvt model lines, detmvt article details)
CREATE TABLE IF NOT EXISTS entmvt (no_entmvt bigserial PRIMARY KEY);
ALTER TABLE entmvt
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS no_double_monnaie bigint,
    ADD COLUMN IF NOT EXISTS no_fournisseur bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS date_ent timestamp,
    ADD COLUMN IF NOT EXISTS flag_type integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS coef_pa numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS code_ent bigint,
    ADD COLUMN IF NOT EXISTS entmulti bigint,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS ligmvt (no_ligmvt bigserial PRIMARY KEY);
ALTER TABLE ligmvt
    ADD COLUMN IF NOT EXISTS no_entmvt bigint,
    ADD COLUMN IF NOT EXISTS no_critmod bigint,
    ADD COLUMN IF NOT EXISTS code_ligne bigint,
    ADD COLUMN IF NOT EXISTS ligmulti bigint,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS detmvt (no_detmvt bigserial PRIMARY KEY);
ALTER TABLE detmvt
    ADD COLUMN IF NOT EXISTS no_ligmvt bigint,
    ADD COLUMN IF NOT EXISTS no_article bigint,
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa_hc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa_hc2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS taxe1 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS taxe2 numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS flag_type integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Store stock movements (entries and exits, sens/t_sens +1 or -1)
CREATE TABLE IF NOT EXISTS mvtmagasin (no_mvtmagasin bigserial PRIMARY KEY);
ALTER TABLE mvtmagasin
    ADD COLUMN IF NOT EXISTS no_magasin bigint,
    ADD COLUMN IF NOT EXISTS datevaleur timestamp,
    ADD COLUMN IF NOT EXISTS sens integer DEFAULT 1,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS mvtlig (no_mvtlig bigserial PRIMARY KEY);
ALTER TABLE mvtlig
    ADD COLUMN IF NOT EXISTS no_mvtmagasin bigint,
    ADD COLUMN IF NOT EXISTS no_critmod bigint;

CREATE TABLE IF NOT EXISTS mvtdet (no_mvtdet bigserial PRIMARY KEY);
ALTER TABLE mvtdet
    ADD COLUMN IF NOT EXISTS no_mvtlig bigint,
    ADD COLUMN IF NOT EXISTS no_article bigint,
    ADD COLUMN IF NOT EXISTS qt_mvt integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS paht numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS t_sens integer DEFAULT 1;

-- Purchase plan: quantities and values per model, store and size, ordered (cde) and moved (mvt).
CREATE TABLE IF NOT EXISTS plantachat (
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
