-- The till (045 Ventes, 029 batch promotions, 018 prepaid cards): tables that their code reads and
-- that no other file of sql/ creates.
SET client_min_messages = warning;

-- Batch promotions (029 GestionVte.Lot.GestionPromo.Promo.Load): a plan (lotplan) runs between two
-- dates in the shops of lotplanmagasin; its groups (promogroup) give the discount, each unit
-- (promounite) asks a quantity of the articles that its XML filter selects.
CREATE TABLE IF NOT EXISTS lotplan (
    no_lotplan bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    datedebut timestamp,
    datefin timestamp
);

CREATE TABLE IF NOT EXISTS lotplanmagasin (
    no_lotplan bigint,
    no_magasin bigint
);

CREATE TABLE IF NOT EXISTS promogroup (
    no_promogroup bigserial PRIMARY KEY,
    no_lotplan bigint,
    libelle text DEFAULT '',
    pourcentage numeric DEFAULT 0,
    vterfs boolean DEFAULT false,
    solde boolean DEFAULT false,
    isnonlimite boolean DEFAULT false,
    isfixe boolean DEFAULT false,
    pvfixe numeric DEFAULT 0,
    isdernier boolean DEFAULT false
);

CREATE TABLE IF NOT EXISTS promounite (
    no_promounite bigserial PRIMARY KEY,
    no_promogroup bigint,
    qte integer DEFAULT 1,
    filtrexml text DEFAULT ''
);

-- Touch key pads of the sale window (GestionVte.Tactile.ToucheTactilesXML in donnees), chosen by
-- the till options No_TactileBas / No_TactileDroite.
CREATE TABLE IF NOT EXISTS clavierstactile (
    no_clavierstactile bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    donnees text DEFAULT ''
);
