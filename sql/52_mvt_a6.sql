-- Transfers between stores (023 EnteteTransfert, LignesTransfert, SaisieManuelle, MAJTransfert and
-- the server treatment "TRAITMENT MAJTransfert"): header enttra, model lines ligtra, size details dettra.
SET client_min_messages = warning;

CREATE TABLE IF NOT EXISTS enttra (no_enttra bigserial PRIMARY KEY);
ALTER TABLE enttra
    ADD COLUMN IF NOT EXISTS code_ent bigint,
    ADD COLUMN IF NOT EXISTS no_collection bigint,
    ADD COLUMN IF NOT EXISTS libelle text DEFAULT '',
    ADD COLUMN IF NOT EXISTS date_ent timestamp,
    ADD COLUMN IF NOT EXISTS coef_pa numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS typetra integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS optra integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS ligtra (no_ligtra bigserial PRIMARY KEY);
ALTER TABLE ligtra
    ADD COLUMN IF NOT EXISTS no_enttra bigint,
    ADD COLUMN IF NOT EXISTS code_ligne bigint,
    ADD COLUMN IF NOT EXISTS no_critmod bigint,
    ADD COLUMN IF NOT EXISTS no_magasind bigint,
    ADD COLUMN IF NOT EXISTS no_magasinc bigint,
    ADD COLUMN IF NOT EXISTS qt_d integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_a integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_t integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pad numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pac numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvd numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvc numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS maj integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS tag integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

CREATE TABLE IF NOT EXISTS dettra (no_dettra bigserial PRIMARY KEY);
ALTER TABLE dettra
    ADD COLUMN IF NOT EXISTS no_ligtra bigint,
    ADD COLUMN IF NOT EXISTS no_libtaille bigint,
    ADD COLUMN IF NOT EXISTS no_articled bigint,
    ADD COLUMN IF NOT EXISTS no_articlec bigint,
    ADD COLUMN IF NOT EXISTS qt_d integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_a integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_t integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

-- Depots (stores that split their stock to the others) and supplier priority for internal orders
ALTER TABLE magasin
    ADD COLUMN IF NOT EXISTS depot boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS no_depot bigint,
    ADD COLUMN IF NOT EXISTS visibletrac boolean DEFAULT true,
    ADD COLUMN IF NOT EXISTS visibletrad boolean DEFAULT true;
ALTER TABLE fournisseur
    ADD COLUMN IF NOT EXISTS priorite integer DEFAULT 0;

-- Transfer options per pair of stores (empty stores: the default rule)
CREATE TABLE IF NOT EXISTS optiontra (no_optiontra bigserial PRIMARY KEY);
ALTER TABLE optiontra
    ADD COLUMN IF NOT EXISTS no_magasind bigint,
    ADD COLUMN IF NOT EXISTS no_magasinc bigint,
    ADD COLUMN IF NOT EXISTS usechgprix boolean DEFAULT false;

-- Order and receipt lines as their line lists read them (LignesCommande, LignesReception)
ALTER TABLE ligcde
    ADD COLUMN IF NOT EXISTS code_ligne bigint,
    ADD COLUMN IF NOT EXISTS ligmulti bigint,
    ADD COLUMN IF NOT EXISTS qt_cde integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qt_ann integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS qtreel_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS patheo_ann numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvht numeric DEFAULT 0;
ALTER TABLE ligmvt
    ADD COLUMN IF NOT EXISTS qt_liv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pa numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pv numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS pvht numeric DEFAULT 0;
