-- Business objects of norteRo.Metier (rayon, modèle, monnaies), the carriers of InfosReaders.

-- Departments (MetierRayon, ParamRFSRayonModif)
CREATE TABLE IF NOT EXISTS rayon (
    no_rayon bigserial PRIMARY KEY,
    coderayon text DEFAULT '',
    libelle text DEFAULT '',
    hscode text DEFAULT '',
    quarantaine integer DEFAULT 0
);

-- Size grids: a model's sizes are the libtaille rows of its grid (MetierModele)
CREATE TABLE IF NOT EXISTS grille_taille (
    no_grille_taille bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);
ALTER TABLE libtaille ADD COLUMN IF NOT EXISTS no_grille_taille bigint;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS no_grille_taille bigint;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS tailleenachat integer DEFAULT 1;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS no_etiquette bigint;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS zonage text DEFAULT '';
ALTER TABLE critmod ADD COLUMN IF NOT EXISTS dispo boolean DEFAULT false;
ALTER TABLE critmod ADD COLUMN IF NOT EXISTS no_colisgrille bigint;
ALTER TABLE critmod ADD COLUMN IF NOT EXISTS no_saison bigint;

-- Carriers and their shipping-cost grids per country (InfosTransporteur)
CREATE TABLE IF NOT EXISTS si_transporteur (
    no_si_transporteur bigserial PRIMARY KEY,
    nom text DEFAULT '',
    no_si_site bigint,
    no_sous_famille bigint,
    type_transporteur integer DEFAULT 0,
    webservicecfg text DEFAULT '',
    quarantaine integer DEFAULT 0
);
CREATE TABLE IF NOT EXISTS si_grille_fports (
    no_si_grille_fports bigserial PRIMARY KEY,
    no_si_transporteur bigint,
    no_pays bigint,
    quarantaine integer DEFAULT 0
);

-- Size slots of an article (critmod + libtaille) and the revaluation entries of a profile (ValorisationKilometre)
CREATE TABLE IF NOT EXISTS dispotaille (
    no_dispotaille bigserial PRIMARY KEY,
    no_critmod bigint,
    no_libtaille bigint
);
CREATE TABLE IF NOT EXISTS valorisation (
    no_valorisation bigserial PRIMARY KEY,
    no_profil bigint,
    no_critmod bigint,
    no_dispotaille bigint,
    pa numeric,
    pcf numeric,
    pvht numeric,
    pvttc numeric
);
CREATE TABLE IF NOT EXISTS valorisationlien (
    no_valorisationlien bigserial PRIMARY KEY,
    no_profil bigint,
    no_critmod bigint,
    no_dispotaille bigint,
    no_ligmvt bigint
);

-- Invoices as MetierFacture writes them: genre, receiver type, note
CREATE TABLE IF NOT EXISTS facture (no_facture bigserial PRIMARY KEY);
ALTER TABLE facture ADD COLUMN IF NOT EXISTS type integer DEFAULT 0;
ALTER TABLE facture ADD COLUMN IF NOT EXISTS typerecepteur integer DEFAULT 0;
ALTER TABLE facture ADD COLUMN IF NOT EXISTS note text DEFAULT '';
ALTER TABLE facture ADD COLUMN IF NOT EXISTS no_magasin bigint;
ALTER TABLE facture ADD COLUMN IF NOT EXISTS no_magasine bigint;
ALTER TABLE facture ADD COLUMN IF NOT EXISTS no_societe bigint;

-- Quantity grids of a size grid (ParamGestionQtes): the quantity of each size, by size order
CREATE TABLE IF NOT EXISTS grille_qte (
    no_grille_qte bigserial PRIMARY KEY,
    no_grille_taille bigint,
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);
CREATE TABLE IF NOT EXISTS liste_grille_qte (
    no_liste_grille_qte bigserial PRIMARY KEY,
    no_grille_qte bigint,
    ordre integer DEFAULT 0,
    qt_liv integer DEFAULT 0
);
