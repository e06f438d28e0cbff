-- Tables of the table classes (028 GestionBase.ClassWrite, 026 TParam_Referencier): one table per
-- class (its name without the one-letter prefix), its _C_<Column> fields as columns, its
-- _I_No_<Table> field as key (numbered by the sequence of no_<table>); link tables (cartemagasin,
-- cp_magasin, paramchautomagasin, ligvtecdecli, listesequencephoto) have no number of their own.
-- Also the tables their SQL reads or updates (magasin, critcode, critmodtypecarte, entvte, achats,
-- compte) and the sales (soldeentete, soldemagasin, soldeprix) read by returnsolde,
-- returnprochainsolde, returnanciensolde.
SET client_min_messages = warning;

CREATE TABLE IF NOT EXISTS achats (
    no_achats bigserial PRIMARY KEY,
    no_detvte bigint,
    no_membre bigint,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS adresses (
    no_adresses bigserial PRIMARY KEY,
    adresse1 text DEFAULT '',
    adresse2 text DEFAULT '',
    adresse3 text DEFAULT '',
    code_postal text DEFAULT '',
    fax text DEFAULT '',
    libelle text DEFAULT '',
    memo text DEFAULT '',
    no_membre bigint,
    no_pays bigint,
    raisonsociale text DEFAULT '',
    tel1 text DEFAULT '',
    typeadresse integer DEFAULT 0,
    ville text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS article (
    no_article bigserial PRIMARY KEY,
    no_critmod bigint,
    no_libtaille bigint,
    no_magasin bigint,
    stock integer DEFAULT 0,
    pva numeric DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS bon (
    no_bon bigserial PRIMARY KEY,
    flag integer DEFAULT 0,
    libelle text DEFAULT '',
    no_code bigint,
    no_ligvte bigint,
    no_membre bigint,
    no_modreg bigint,
    no_monnaies bigint,
    no_si_entcdecli bigint,
    n_retour integer DEFAULT 0,
    quarantaine integer DEFAULT 0,
    montant numeric DEFAULT 0,
    date_emis timestamp,
    date_retour timestamp,
    date_validite timestamp,
    type_bon integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS carte (
    no_carte bigserial PRIMARY KEY,
    no_membre bigint,
    no_typecarte bigint,
    n_article integer DEFAULT 0,
    vente numeric DEFAULT 0,
    n_passage integer DEFAULT 0,
    montant_cadeaux numeric DEFAULT 0,
    total_vente numeric DEFAULT 0,
    total_article numeric DEFAULT 0,
    total_passage numeric DEFAULT 0,
    n_point integer DEFAULT 0,
    date_validite timestamp,
    date_passage timestamp,
    date_emit timestamp,
    p_rem numeric DEFAULT 0,
    flag integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS cartemagasin (
    no_typecarte bigint,
    no_magasin bigint
);

CREATE TABLE IF NOT EXISTS cartepointflottant (
    no_cartepointflottant bigserial PRIMARY KEY,
    no_ligvte bigint,
    point integer DEFAULT 0,
    no_carte bigint,
    datecreation timestamp,
    pointconso integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS code (
    no_code bigserial PRIMARY KEY,
    code text DEFAULT '',
    type integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS codecarte (
    no_codecarte bigserial PRIMARY KEY,
    no_carte bigint,
    no_code bigint
);

CREATE TABLE IF NOT EXISTS compte (
    no_compte bigserial PRIMARY KEY,
    no_modreg bigint,
    no_membre bigint,
    montant numeric DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS cp_carte (
    no_cp_carte bigserial PRIMARY KEY,
    no_code bigint,
    no_cp_param bigint,
    no_membre bigint,
    date_emit timestamp,
    date_depart timestamp,
    date_validite timestamp,
    date_passage timestamp,
    valeur numeric DEFAULT 0,
    code text DEFAULT '',
    vendue boolean DEFAULT false,
    verrou boolean DEFAULT false
);

CREATE TABLE IF NOT EXISTS cp_magasin (
    no_cp_param bigint,
    no_magasin bigint
);

CREATE TABLE IF NOT EXISTS cp_param (
    no_cp_param bigserial PRIMARY KEY,
    no_critmod bigint,
    paramobject text DEFAULT '',
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS critcode (
    no_critcode bigserial PRIMARY KEY,
    no_code bigint,
    no_critmod bigint,
    no_libtaille bigint
);

CREATE TABLE IF NOT EXISTS critmod (
    no_critmod bigserial PRIMARY KEY,
    no_modele bigint,
    libelle text DEFAULT '',
    no_niveau1 bigint,
    no_niveau2 bigint,
    no_niveau3 bigint,
    no_niveau4 bigint,
    no_sequencephoto bigint
);

CREATE TABLE IF NOT EXISTS critmodtypecarte (
    no_critmodtypecarte bigserial PRIMARY KEY,
    no_article bigint,
    no_typecarte bigint,
    montant numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS detvte (
    no_detvte bigserial PRIMARY KEY,
    no_ligvte bigint,
    no_vendeur bigint,
    qt_vte integer DEFAULT 0,
    pv numeric DEFAULT 0,
    pvt numeric DEFAULT 0,
    code text DEFAULT '',
    flag integer DEFAULT 0,
    no_critmod bigint,
    maj integer DEFAULT 0,
    no_article bigint,
    no_sous_famille bigint,
    taxe1 numeric DEFAULT 0,
    taxe2 numeric DEFAULT 0,
    remise numeric DEFAULT 0,
    pamp numeric DEFAULT 0,
    heure timestamp,
    statutvte integer DEFAULT 0,
    quarantaine integer DEFAULT 0,
    pointcadeaux integer DEFAULT 0,
    defectueux boolean DEFAULT false
);

CREATE TABLE IF NOT EXISTS entmail (
    no_entmail bigserial PRIMARY KEY,
    date_exp timestamp,
    date_clo timestamp,
    n_cl_lus integer DEFAULT 0,
    n_cl_sel integer DEFAULT 0,
    n_cl_ret integer DEFAULT 0,
    n_fam_sel integer DEFAULT 0,
    n_fam_ret integer DEFAULT 0,
    n_article integer DEFAULT 0,
    ca numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS entvte (
    no_entvte bigserial PRIMARY KEY,
    no_magasin bigint,
    date_vte timestamp,
    caisse integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS familleclient (
    no_familleclient bigserial PRIMARY KEY,
    no_magasin bigint,
    no_adresses bigint,
    no_secteurcom bigint,
    date_create timestamp,
    quarantaine integer DEFAULT 0,
    flag integer DEFAULT 0,
    totalavoir numeric DEFAULT 0,
    totalcredit numeric DEFAULT 0,
    totalarrhes numeric DEFAULT 0,
    totalacompte numeric DEFAULT 0,
    totalboncad numeric DEFAULT 0,
    totalchcad numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS gestioncaisse (
    no_gestioncaisse bigserial PRIMARY KEY,
    fondcaisse numeric DEFAULT 0,
    no_entvte bigint,
    no_monnaies bigint,
    remiseespece numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS groupe_taxe (
    no_groupe_taxe bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS libtaille (
    no_libtaille bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    ordre integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ligvte (
    no_ligvte bigserial PRIMARY KEY,
    no_entvte bigint,
    no_vendeur bigint,
    no_carte bigint,
    libelle text DEFAULT '',
    n_debit bigint,
    flag integer DEFAULT 0,
    maj integer DEFAULT 0,
    code_postal text DEFAULT '',
    majcarte boolean DEFAULT false,
    n_point integer DEFAULT 0,
    n_passage integer DEFAULT 0,
    n_article integer DEFAULT 0,
    vente numeric DEFAULT 0,
    montantcadeaux numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ligvtecdecli (
    no_ligvte bigint,
    no_si_entcdecli bigint
);

CREATE TABLE IF NOT EXISTS listesequencephoto (
    no_photo bigint,
    no_sequencephoto bigint,
    index integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS magasin (
    no_magasin bigserial PRIMARY KEY,
    no_monnaies bigint,
    code_magasin integer DEFAULT 0,
    nom text DEFAULT '',
    ville text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS membre (
    no_membre bigserial PRIMARY KEY,
    no_familleclient bigint,
    ident text DEFAULT '',
    nom text DEFAULT '',
    prenom text DEFAULT '',
    tel1 text DEFAULT '',
    tel2 text DEFAULT '',
    sexe integer DEFAULT 0,
    mail text DEFAULT '',
    jj1 integer DEFAULT 0,
    jj2 integer DEFAULT 0,
    jj3 integer DEFAULT 0,
    mm1 integer DEFAULT 0,
    mm2 integer DEFAULT 0,
    mm3 integer DEFAULT 0,
    aa1 integer DEFAULT 0,
    aa2 integer DEFAULT 0,
    aa3 integer DEFAULT 0,
    crit1 integer DEFAULT 0,
    crit2 integer DEFAULT 0,
    crit3 integer DEFAULT 0,
    memo text DEFAULT '',
    motdepasse text DEFAULT '',
    chef boolean DEFAULT false,
    flag integer DEFAULT 0,
    no_sequencephoto bigint,
    totalavoir numeric DEFAULT 0,
    totalcredit numeric DEFAULT 0,
    totalarrhes numeric DEFAULT 0,
    totalacompte numeric DEFAULT 0,
    totalboncad numeric DEFAULT 0,
    totalchcad numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS modele (
    no_modele bigserial PRIMARY KEY,
    code_modele text DEFAULT '',
    libelle text DEFAULT '',
    no_sous_famille bigint,
    no_groupe_taxe bigint
);

CREATE TABLE IF NOT EXISTS modreg (
    no_modreg bigserial PRIMARY KEY,
    no_ligvte bigint,
    no_reglement bigint,
    no_bon bigint,
    date_reg timestamp,
    transacid text DEFAULT '',
    rg numeric DEFAULT 0,
    valeurdevise numeric DEFAULT 0,
    date_dif timestamp,
    no_cp_carte bigint,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS monnaies (
    no_monnaies bigserial PRIMARY KEY,
    nom text DEFAULT '',
    symbole text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS niveau1 (
    no_niveau1 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS niveau2 (
    no_niveau2 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS niveau3 (
    no_niveau3 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS niveau4 (
    no_niveau4 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS objectif (
    no_objectif bigserial PRIMARY KEY,
    no_magasin bigint,
    date_vte timestamp,
    ca_prev numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS param_referencier (
    no_param_referencier bigserial PRIMARY KEY,
    no_fournisseur bigint,
    libelle text DEFAULT '',
    donneexml text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS paramchauto (
    no_paramchauto bigserial PRIMARY KEY,
    paramobject text DEFAULT '',
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS paramchautomagasin (
    no_paramchauto bigint,
    no_magasin bigint
);

CREATE TABLE IF NOT EXISTS parites (
    no_parites bigserial PRIMARY KEY,
    no_monnaies bigint,
    date_parite timestamp,
    taux numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS pays (
    no_pays bigserial PRIMARY KEY,
    pays text DEFAULT '',
    province text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS photo (
    no_photo bigserial PRIMARY KEY,
    md5 text DEFAULT '',
    size integer DEFAULT 0,
    data text DEFAULT '',
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS reglement (
    no_reglement bigserial PRIMARY KEY,
    flag integer DEFAULT 0,
    no_monnaies bigint,
    type_reg text DEFAULT '',
    libelle text DEFAULT '',
    libellecourt text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS remiseaveugle (
    no_remiseaveugle bigserial PRIMARY KEY,
    no_reglement bigint,
    no_entvte bigint,
    montant numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS selecteur (
    no_selecteur bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    no_typecarte bigint,
    arrondi text DEFAULT '',
    donnee numeric DEFAULT 0,
    paramselecteur text DEFAULT '',
    quarantaine integer DEFAULT 0,
    type integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS selecteurchauto (
    no_selecteurchauto bigserial PRIMARY KEY,
    no_paramchauto bigint,
    libelle text DEFAULT '',
    paramselecteur text DEFAULT '',
    arrondi text DEFAULT '',
    donnee numeric DEFAULT 0,
    type integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE IF NOT EXISTS sequencephoto (
    no_sequencephoto bigserial PRIMARY KEY,
    nom text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS soldeentete (
    no_soldeentete bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    date_debut timestamp,
    date_fin timestamp,
    promo boolean DEFAULT false
);

CREATE TABLE IF NOT EXISTS soldemagasin (
    no_soldemagasin bigserial PRIMARY KEY,
    no_soldeentete bigint,
    no_magasin bigint
);

CREATE TABLE IF NOT EXISTS soldeprix (
    no_soldeprix bigserial PRIMARY KEY,
    no_article bigint,
    no_soldemagasin bigint,
    pvs1 numeric DEFAULT 0,
    p1 numeric DEFAULT 0,
    pvs2 numeric DEFAULT 0,
    p2 numeric DEFAULT 0,
    pvs3 numeric DEFAULT 0,
    p3 numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS sous_famille (
    no_sous_famille bigserial PRIMARY KEY,
    code_rfs text DEFAULT '',
    libelle text DEFAULT '',
    no_groupe_taxe bigint
);

CREATE TABLE IF NOT EXISTS tauxtaxe (
    no_tauxtaxe bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    taux numeric DEFAULT 0
);

CREATE TABLE IF NOT EXISTS taxe (
    no_taxe bigserial PRIMARY KEY,
    no_groupe_taxe bigint,
    no_pays bigint,
    typetaxe integer DEFAULT 0,
    date_debut timestamp,
    no_tauxtaxe bigint
);

CREATE TABLE IF NOT EXISTS typecarte (
    no_typecarte bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    format_def_uid text DEFAULT '',
    paramobject text DEFAULT ''
);

CREATE TABLE IF NOT EXISTS vendeur (
    no_vendeur bigserial PRIMARY KEY,
    code_vendeur integer DEFAULT 0,
    nom text DEFAULT '',
    prenom text DEFAULT ''
);

-- Marked-down price of an article on a date: the last markdown (pvs3, pvs2, then pvs1) of the sale
-- (p_solde) or promotion (p_promo) running in the article's shop on that date; 0 when none.
CREATE OR REPLACE FUNCTION returnsolde(p_no_article bigint, p_date date, p_solde boolean, p_promo boolean,
    p_readfull boolean, p_actif boolean, p_code text) RETURNS numeric
    LANGUAGE sql STABLE AS $$
    SELECT COALESCE((
        SELECT COALESCE(NULLIF(sp.pvs3, 0), NULLIF(sp.pvs2, 0), NULLIF(sp.pvs1, 0), 0)
        FROM soldeprix AS sp
        JOIN soldemagasin AS sm ON sm.no_soldemagasin = sp.no_soldemagasin
        JOIN soldeentete AS se ON se.no_soldeentete = sm.no_soldeentete
        JOIN article AS a ON a.no_article = sp.no_article
        WHERE sp.no_article = p_no_article
          AND (a.no_magasin IS NULL OR sm.no_magasin = a.no_magasin)
          AND ((p_solde AND NOT se.promo) OR (p_promo AND se.promo))
          AND se.date_debut::date <= p_date AND (se.date_fin IS NULL OR se.date_fin::date >= p_date)
        ORDER BY se.date_debut DESC LIMIT 1), 0)
$$;

-- The same for the next sale or promotion starting after the date.
CREATE OR REPLACE FUNCTION returnprochainsolde(p_no_article bigint, p_date date, p_solde boolean, p_promo boolean,
    p_readfull boolean, p_actif boolean) RETURNS numeric
    LANGUAGE sql STABLE AS $$
    SELECT COALESCE((
        SELECT COALESCE(NULLIF(sp.pvs3, 0), NULLIF(sp.pvs2, 0), NULLIF(sp.pvs1, 0), 0)
        FROM soldeprix AS sp
        JOIN soldemagasin AS sm ON sm.no_soldemagasin = sp.no_soldemagasin
        JOIN soldeentete AS se ON se.no_soldeentete = sm.no_soldeentete
        JOIN article AS a ON a.no_article = sp.no_article
        WHERE sp.no_article = p_no_article
          AND (a.no_magasin IS NULL OR sm.no_magasin = a.no_magasin)
          AND ((p_solde AND NOT se.promo) OR (p_promo AND se.promo))
          AND se.date_debut::date > p_date
        ORDER BY se.date_debut LIMIT 1), 0)
$$;

-- The same for the last sale or promotion ended before the date.
CREATE OR REPLACE FUNCTION returnanciensolde(p_no_article bigint, p_date date, p_solde boolean, p_promo boolean,
    p_readfull boolean, p_actif boolean) RETURNS numeric
    LANGUAGE sql STABLE AS $$
    SELECT COALESCE((
        SELECT COALESCE(NULLIF(sp.pvs3, 0), NULLIF(sp.pvs2, 0), NULLIF(sp.pvs1, 0), 0)
        FROM soldeprix AS sp
        JOIN soldemagasin AS sm ON sm.no_soldemagasin = sp.no_soldemagasin
        JOIN soldeentete AS se ON se.no_soldeentete = sm.no_soldeentete
        JOIN article AS a ON a.no_article = sp.no_article
        WHERE sp.no_article = p_no_article
          AND (a.no_magasin IS NULL OR sm.no_magasin = a.no_magasin)
          AND ((p_solde AND NOT se.promo) OR (p_promo AND se.promo))
          AND se.date_fin::date < p_date
        ORDER BY se.date_fin DESC LIMIT 1), 0)
$$;
