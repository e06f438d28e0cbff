-- Business objects of norteRo.Metier (rayon, modèle, monnaies), the carriers of InfosReaders: departments,
-- size, quantity and pack grids, carriers, size slots and revaluation, invoices.

-- Departments (MetierRayon, ParamRFSRayonModif)
CREATE TABLE rayon (
    no_rayon bigserial PRIMARY KEY,
    coderayon text DEFAULT '',
    libelle text DEFAULT '',
    hscode text DEFAULT '',
    quarantaine integer DEFAULT 0
);

-- Size grids: a model's sizes are the libtaille rows of its grid (MetierModele)
CREATE TABLE grille_taille (
    no_grille_taille bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);

-- Carriers and their shipping-cost grids per country (InfosTransporteur)
CREATE TABLE si_transporteur (
    no_si_transporteur bigserial PRIMARY KEY,
    nom text DEFAULT '',
    no_si_site bigint,
    no_sous_famille bigint,
    type_transporteur integer DEFAULT 0,
    webservicecfg text DEFAULT '',
    quarantaine integer DEFAULT 0
);

CREATE TABLE si_grille_fports (
    no_si_grille_fports bigserial PRIMARY KEY,
    no_si_transporteur bigint,
    no_pays bigint,
    quarantaine integer DEFAULT 0
);

-- Size slots of an article (critmod + libtaille) and the revaluation entries of a profile (ValorisationKilometre)
CREATE TABLE dispotaille (
    no_dispotaille bigserial PRIMARY KEY,
    no_critmod bigint,
    no_libtaille bigint,
    -- Availability of an article's sizes (MetierDisponibilite): level in bulk and in packs, dates.
    typedispovrac integer DEFAULT 0,
    typedispopack integer DEFAULT 0,
    datedispovrac timestamp,
    datedispopack timestamp,
    datemep timestamp,
    vractaille boolean DEFAULT false
);

CREATE TABLE valorisation (
    no_valorisation bigserial PRIMARY KEY,
    no_profil bigint,
    no_critmod bigint,
    no_dispotaille bigint,
    pa numeric,
    pcf numeric,
    pvht numeric,
    pvttc numeric
);

CREATE TABLE valorisationlien (
    no_valorisationlien bigserial PRIMARY KEY,
    no_profil bigint,
    no_critmod bigint,
    no_dispotaille bigint,
    no_ligmvt bigint,
    -- Stock revaluation (023_Mouvements Valorisation): the movement list reads the quarantine flag of
    -- the links between a profile's price entries and the receipt lines to revalue.
    quarantaine integer DEFAULT 0
);

-- Invoices as MetierFacture writes them: genre, receiver type, note
CREATE TABLE facture (
    no_facture bigserial PRIMARY KEY,
    type integer DEFAULT 0,
    typerecepteur integer DEFAULT 0,
    note text DEFAULT '',
    no_magasin bigint,
    no_magasine bigint,
    no_societe bigint,
    -- Invoices of transfers (023 movements)
    no_mvtmagasin bigint,
    -- The export of transfer invoices (036 TacheExportFact).
    datecreation timestamp DEFAULT now(),
    quarantaine integer DEFAULT 0
);

-- Quantity grids of a size grid (ParamGestionQtes): the quantity of each size, by size order
CREATE TABLE grille_qte (
    no_grille_qte bigserial PRIMARY KEY,
    no_grille_taille bigint,
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);

CREATE TABLE liste_grille_qte (
    no_liste_grille_qte bigserial PRIMARY KEY,
    no_grille_qte bigint,
    ordre integer DEFAULT 0,
    qt_liv integer DEFAULT 0
);

-- Pack grids: how many of each size one pack holds.
CREATE TABLE colisgrille (
    no_colisgrille bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE detcolisgrille (
    no_detcolisgrille bigserial PRIMARY KEY,
    no_colisgrille bigint,
    no_libtaille bigint,
    qte integer DEFAULT 0
);
