-- Label formats, print preparations and their log.

-- Label formats (VReport.Etiquette.Etiquettes): a label for normal prices, one for sales and a
-- second sale label. Each definition lists the label's fields, one per line: a field name
-- (Libelle, Code modele, Taille, Prix, Code barre, Marque ...) or a fixed text in braces ({Soldes}).
-- typeetiquette 0: article labels (the pickers' SQLAddCondition "AND TypeEtiquette = '0'").
CREATE TABLE etiquette (
    no_etiquette bigserial PRIMARY KEY,
    code text NOT NULL DEFAULT '',
    libelle text NOT NULL DEFAULT '',
    typeetiquette integer NOT NULL DEFAULT 0,
    normal text NOT NULL DEFAULT '',
    solde text NOT NULL DEFAULT '',
    solde2 text NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

-- Prepared print jobs waiting in a store (UIEtiquettesEdit's "Préparations"): statut 1 waiting.
CREATE TABLE prepaimpression (
    no_prepaimpression bigserial PRIMARY KEY,
    statut integer NOT NULL DEFAULT 1,
    no_magasin bigint,
    typeimpression integer NOT NULL DEFAULT 0,
    no_etiquette bigint,
    datepreparation timestamp,
    libelle text NOT NULL DEFAULT '',
    nbpages integer NOT NULL DEFAULT 0,
    nbetiquettes integer NOT NULL DEFAULT 0,
    paramsxml text NOT NULL DEFAULT ''
);

-- What was done with preparations (CronDesigner.PreparationImpression.ManagePrepaImpression.Log).
CREATE TABLE prepaimpressionlog (
    no_prepaimpressionlog bigserial PRIMARY KEY,
    dateaction timestamp,
    typeaction integer NOT NULL DEFAULT 0,
    no_profil bigint,
    no_magasin bigint,
    typeimpression integer NOT NULL DEFAULT 0,
    libelle text NOT NULL DEFAULT '',
    nbpages integer NOT NULL DEFAULT 0
);
