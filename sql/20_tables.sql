-- Tables of the table classes (028 GestionBase.ClassWrite, 026 TParam_Referencier): one table per
-- class (its name without the one-letter prefix), its _C_<Column> fields as columns, its
-- _I_No_<Table> field as key (numbered by the sequence of no_<table>); link tables (cartemagasin,
-- cp_magasin, paramchautomagasin, ligvtecdecli, listesequencephoto) have no number of their own.
-- Also the tables their SQL reads or updates (magasin, critcode, critmodtypecarte, entvte, achats,
-- compte) and the sales (soldeentete, soldemagasin, soldeprix) read by returnsolde,
-- returnprochainsolde, returnanciensolde.
-- Each table is created once with all its columns, those that other parts read or write too (a comment
-- above them tells which).

CREATE TABLE achats (
    no_achats bigserial PRIMARY KEY,
    no_detvte bigint,
    no_membre bigint,
    quarantaine integer DEFAULT 0
);

CREATE TABLE adresses (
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
    ville text DEFAULT '',
    -- Date of the last change (035 customer exchange, as membre.t_lastmaj).
    t_lastmaj timestamp DEFAULT now()
);

CREATE TABLE article (
    no_article bigserial PRIMARY KEY,
    no_critmod bigint,
    no_libtaille bigint,
    no_magasin bigint,
    stock integer DEFAULT 0,
    pva numeric DEFAULT 0,
    quarantaine integer DEFAULT 0,
    -- Columns that the treatments read on the shared tables
    pa numeric DEFAULT 0,
    pa_hc numeric DEFAULT 0,
    pamp numeric DEFAULT 0,
    premier_pa numeric DEFAULT 0,
    pvb numeric DEFAULT 0,
    pvc numeric DEFAULT 0,
    pvd numeric DEFAULT 0,
    pve numeric DEFAULT 0,
    pvf numeric DEFAULT 0,
    qvt integer DEFAULT 0,
    -- The export of transfer invoices (036 TacheExportFact).
    t_lastmodif timestamp DEFAULT now(),
    -- Stock card (024 FicheStock): ordered and received quantities kept beside stock and qvt.
    cde integer DEFAULT 0,
    qlv integer DEFAULT 0,
    -- Quantity of an article reserved by customer orders (Detail.ARev, the "Cde client" row).
    rev integer DEFAULT 0,
    -- Read by the stock correction entry (SaisieAjustement).
    pvaht numeric DEFAULT 0
);

CREATE TABLE bon (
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

CREATE TABLE carte (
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
    flag integer DEFAULT 0,
    -- Date of the last change (035 customer exchange, as membre.t_lastmaj).
    t_lastmaj timestamp DEFAULT now()
);

CREATE TABLE cartemagasin (
    no_typecarte bigint,
    no_magasin bigint
);

CREATE TABLE cartepointflottant (
    no_cartepointflottant bigserial PRIMARY KEY,
    no_ligvte bigint,
    point integer DEFAULT 0,
    no_carte bigint,
    datecreation timestamp,
    pointconso integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE code (
    no_code bigserial PRIMARY KEY,
    code text DEFAULT '',
    type integer DEFAULT 0,
    -- Read by the line entry of orders and receipts (SaisieCdeRec).
    quarantaine integer DEFAULT 0
);

CREATE TABLE codecarte (
    no_codecarte bigserial PRIMARY KEY,
    no_carte bigint,
    no_code bigint
);

CREATE TABLE compte (
    no_compte bigserial PRIMARY KEY,
    no_modreg bigint,
    no_membre bigint,
    montant numeric DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE cp_carte (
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

CREATE TABLE cp_magasin (
    no_cp_param bigint,
    no_magasin bigint
);

CREATE TABLE cp_param (
    no_cp_param bigserial PRIMARY KEY,
    no_critmod bigint,
    paramobject text DEFAULT '',
    libelle text DEFAULT '',
    -- Prepaid card types in quarantine are not sold (018 CartePrePayee loads "WHERE p.quarantaine = 0").
    quarantaine integer DEFAULT 0
);

CREATE TABLE critcode (
    no_critcode bigserial PRIMARY KEY,
    no_code bigint,
    no_critmod bigint,
    no_libtaille bigint
);

CREATE TABLE critmod (
    no_critmod bigserial PRIMARY KEY,
    no_modele bigint,
    libelle text DEFAULT '',
    no_niveau1 bigint,
    no_niveau2 bigint,
    no_niveau3 bigint,
    no_niveau4 bigint,
    no_sequencephoto bigint,
    -- Read and written by the business objects of norteRo.Metier (MetierModele).
    dispo boolean DEFAULT false,
    no_colisgrille bigint,
    no_saison bigint,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    pm boolean DEFAULT false,
    -- Lists of models join these; the model list shows the stock / order marks of each model.
    no_collection bigint,
    t_n_artenstock integer DEFAULT 0,
    t_n_artencde integer DEFAULT 0,
    t_n_artenalerte integer DEFAULT 0,
    t_n_artavecstockmin integer DEFAULT 0,
    -- Columns of the line-entry screen (SaisieCdeRec, BrowseCritere): article dates, zoning, quarantine and user properties
    premiere_date_liv timestamp,
    derniere_date_liv timestamp,
    perdatevte timestamp,
    derdatevte timestamp,
    zonage text DEFAULT '',
    quarantaine integer DEFAULT 0,
    -- Article properties 1..40 and model properties 1..60 (SaisieCdeRec writes them on a new model)
    propriete1 text, propriete2 text, propriete3 text, propriete4 text, propriete5 text, propriete6 text, propriete7 text, propriete8 text, propriete9 text, propriete10 text,
    propriete11 text, propriete12 text, propriete13 text, propriete14 text, propriete15 text, propriete16 text, propriete17 text, propriete18 text, propriete19 text, propriete20 text,
    propriete21 text, propriete22 text, propriete23 text, propriete24 text, propriete25 text, propriete26 text, propriete27 text, propriete28 text, propriete29 text, propriete30 text,
    propriete31 text, propriete32 text, propriete33 text, propriete34 text, propriete35 text, propriete36 text, propriete37 text, propriete38 text, propriete39 text, propriete40 text,
    -- An article sold loose as well as in its packs.
    vrac boolean DEFAULT false
);

CREATE TABLE critmodtypecarte (
    no_critmodtypecarte bigserial PRIMARY KEY,
    no_article bigint,
    no_typecarte bigint,
    montant numeric DEFAULT 0
);

-- Read by the till's card check (045 OVentes): for a card type, the codes a selector gives its
-- advantage to; "select" is matched with the ticket lines' model criteria (no_critmod), then with
-- the numbers of the card type's selectors.
CREATE TABLE critselect (
    no_critselect bigserial PRIMARY KEY,
    no_selecteur bigint,
    no_code bigint,
    "select" bigint,
    no_typecarte bigint
);

CREATE TABLE detvte (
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
    defectueux boolean DEFAULT false,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    qteres integer DEFAULT 0,
    promo boolean DEFAULT false,
    remiseauto numeric DEFAULT 0,
    pvs numeric,
    nomaj boolean DEFAULT false,
    no_cp_carte bigint,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    date_vte timestamp
);

CREATE TABLE entmail (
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

CREATE TABLE entvte (
    no_entvte bigserial PRIMARY KEY,
    no_magasin bigint,
    date_vte timestamp,
    caisse integer DEFAULT 0,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    libelle text DEFAULT '',
    cloture boolean DEFAULT false,
    quarantaine integer DEFAULT 0,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    n_detail integer DEFAULT 0,
    n_maj integer DEFAULT 0,
    -- End of day: the day is closed and keeps the result of controlevente()
    findejournee boolean DEFAULT false,
    controle text DEFAULT '',
    -- The list of sales days (ListeVentes) reads the day's realised turnover and, per ticket, the
    -- counters of its lines and of their stock updates.
    ca_reel numeric DEFAULT 0
);

CREATE TABLE familleclient (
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
    totalchcad numeric DEFAULT 0,
    -- Date of the last change (035 customer exchange, as membre.t_lastmaj).
    t_lastmaj timestamp DEFAULT now()
);

CREATE TABLE gestioncaisse (
    no_gestioncaisse bigserial PRIMARY KEY,
    fondcaisse numeric DEFAULT 0,
    no_entvte bigint,
    no_monnaies bigint,
    remiseespece numeric DEFAULT 0,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    remisebanque numeric DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE groupe_taxe (
    no_groupe_taxe bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

-- Written by upgrade_db (008) to ask the replication service for a local resync (UPGRADEDB = 1).
CREATE TABLE internaldatas (
    data_name text PRIMARY KEY,
    data_value text
);

CREATE TABLE libtaille (
    no_libtaille bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    ordre integer DEFAULT 0,
    -- Size grids: a model's sizes are the libtaille rows of its grid (MetierModele)
    no_grille_taille bigint
);

CREATE TABLE ligvte (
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
    montantcadeaux numeric DEFAULT 0,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    quarantaine integer DEFAULT 0,
    -- The list of sales days (ListeVentes) reads the day's realised turnover and, per ticket, the
    -- counters of its lines and of their stock updates.
    n_detail integer DEFAULT 0,
    n_maj integer DEFAULT 0,
    -- The kind of sale of a ticket (the tickets count of a day leaves out kind 1).
    typevente integer DEFAULT 0
);

CREATE TABLE ligvtecdecli (
    no_ligvte bigint,
    no_si_entcdecli bigint
);

CREATE TABLE listesequencephoto (
    no_photo bigint,
    no_sequencephoto bigint,
    index integer DEFAULT 0
);

CREATE TABLE magasin (
    no_magasin bigserial PRIMARY KEY,
    no_monnaies bigint,
    code_magasin integer DEFAULT 0,
    nom text DEFAULT '',
    ville text DEFAULT '',
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    t_nomsociete text DEFAULT '',
    t_symbole text DEFAULT '',
    code_depot bigint,
    no_double_monnaie bigint,
    quarantaine integer DEFAULT 0,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    no_pays bigint,
    -- Read by the movement lists (023_Mouvements).
    symbole text DEFAULT '',
    enpvht boolean DEFAULT false,
    -- Depots (stores that split their stock to the others) and supplier priority for internal orders
    depot boolean DEFAULT false,
    no_depot bigint,
    visibletrac boolean DEFAULT true,
    visibletrad boolean DEFAULT true,
    -- The shop's address on tickets and invoice slips
    adresse1 text DEFAULT '',
    adresse2 text DEFAULT '',
    adresse3 text DEFAULT '',
    code_postal text DEFAULT '',
    tel1 text DEFAULT '',
    fax text DEFAULT '',
    mail1 text DEFAULT '',
    web1 text DEFAULT '',
    -- The shop's company (036 TacheExportFact, the till).
    no_societe bigint,
    -- Display order of a store in the entry grids (CMagasin.LoadMagasins, ModificationCde).
    ordermagasin integer NOT NULL DEFAULT 0
);

CREATE TABLE membre (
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
    totalchcad numeric DEFAULT 0,
    -- Date of the last change of a customer's rows: TacheExportClient writes the most recent one with each
    -- customer, TacheImportClient skips a customer whose local date is as recent and sets the source's date.
    t_lastmaj timestamp DEFAULT now()
);

CREATE TABLE modele (
    no_modele bigserial PRIMARY KEY,
    code_modele text DEFAULT '',
    libelle text DEFAULT '',
    no_sous_famille bigint,
    no_groupe_taxe bigint,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    unite integer DEFAULT 0,
    tailleenvente integer DEFAULT 1,
    -- Read and written by the business objects of norteRo.Metier (MetierModele).
    no_grille_taille bigint,
    tailleenachat integer DEFAULT 1,
    no_etiquette bigint,
    zonage text DEFAULT '',
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    no_marque bigint,
    -- Model data that the movement lines show
    reference text DEFAULT '',
    no_saison bigint,
    no_collection bigint,
    no_classification bigint,
    no_categorie1 bigint,
    no_categorie2 bigint,
    no_categorie3 bigint,
    no_categorie4 bigint,
    -- Article properties 1..40 and model properties 1..60 (SaisieCdeRec writes them on a new model)
    propriete1 text, propriete2 text, propriete3 text, propriete4 text, propriete5 text, propriete6 text, propriete7 text, propriete8 text, propriete9 text, propriete10 text,
    propriete11 text, propriete12 text, propriete13 text, propriete14 text, propriete15 text, propriete16 text, propriete17 text, propriete18 text, propriete19 text, propriete20 text,
    propriete21 text, propriete22 text, propriete23 text, propriete24 text, propriete25 text, propriete26 text, propriete27 text, propriete28 text, propriete29 text, propriete30 text,
    propriete31 text, propriete32 text, propriete33 text, propriete34 text, propriete35 text, propriete36 text, propriete37 text, propriete38 text, propriete39 text, propriete40 text,
    propriete41 text, propriete42 text, propriete43 text, propriete44 text, propriete45 text, propriete46 text, propriete47 text, propriete48 text, propriete49 text, propriete50 text,
    propriete51 text, propriete52 text, propriete53 text, propriete54 text, propriete55 text, propriete56 text, propriete57 text, propriete58 text, propriete59 text, propriete60 text
);

CREATE TABLE modreg (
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
    quarantaine integer DEFAULT 0,
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    verroutpe boolean DEFAULT false
);

CREATE TABLE monnaies (
    no_monnaies bigserial PRIMARY KEY,
    nom text DEFAULT '',
    symbole text DEFAULT '',
    -- Columns that the business objects of RepMetier read and write (038 MetierVente: the sales day,
    -- its cash rows, lines, details and payments) and that the table classes' tables lack.
    quarantaine integer DEFAULT 0
);

CREATE TABLE niveau1 (
    no_niveau1 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE niveau2 (
    no_niveau2 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE niveau3 (
    no_niveau3 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE niveau4 (
    no_niveau4 bigserial PRIMARY KEY,
    libelle text DEFAULT ''
);

CREATE TABLE objectif (
    no_objectif bigserial PRIMARY KEY,
    no_magasin bigint,
    date_vte timestamp,
    ca_prev numeric DEFAULT 0
);

CREATE TABLE param_referencier (
    no_param_referencier bigserial PRIMARY KEY,
    no_fournisseur bigint,
    libelle text DEFAULT '',
    donneexml text DEFAULT ''
);

CREATE TABLE paramchauto (
    no_paramchauto bigserial PRIMARY KEY,
    paramobject text DEFAULT '',
    libelle text DEFAULT '',
    quarantaine integer DEFAULT 0
);

CREATE TABLE paramchautomagasin (
    no_paramchauto bigint,
    no_magasin bigint
);

CREATE TABLE parites (
    no_parites bigserial PRIMARY KEY,
    no_monnaies bigint,
    date_parite timestamp,
    taux numeric DEFAULT 0,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    parite numeric DEFAULT 1,
    flag integer DEFAULT 1,
    date_debut timestamp,
    date_fin timestamp
);

CREATE TABLE pays (
    no_pays bigserial PRIMARY KEY,
    pays text DEFAULT '',
    province text DEFAULT ''
);

CREATE TABLE photo (
    no_photo bigserial PRIMARY KEY,
    md5 text DEFAULT '',
    size integer DEFAULT 0,
    data text DEFAULT '',
    quarantaine integer DEFAULT 0,
    -- Date of the last change (035 customer exchange, as membre.t_lastmaj).
    t_lastmaj timestamp DEFAULT now()
);

CREATE TABLE reglement (
    no_reglement bigserial PRIMARY KEY,
    flag integer DEFAULT 0,
    no_monnaies bigint,
    type_reg text DEFAULT '',
    libelle text DEFAULT '',
    libellecourt text DEFAULT '',
    -- Read and written by the business objects of RepMetier (038 MetierVente).
    comportementreglement integer DEFAULT 0,
    -- Payment types whose deposit is counted blind (RBAvengle)
    remiseaveugle boolean DEFAULT false
);

CREATE TABLE remiseaveugle (
    no_remiseaveugle bigserial PRIMARY KEY,
    no_reglement bigint,
    no_entvte bigint,
    montant numeric DEFAULT 0
);

CREATE TABLE selecteur (
    no_selecteur bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    no_typecarte bigint,
    arrondi text DEFAULT '',
    donnee numeric DEFAULT 0,
    paramselecteur text DEFAULT '',
    quarantaine integer DEFAULT 0,
    type integer DEFAULT 0,
    -- The article code the till's card check (045 OVentes, with critselect) gives the advantage to.
    code text DEFAULT ''
);

CREATE TABLE selecteurchauto (
    no_selecteurchauto bigserial PRIMARY KEY,
    no_paramchauto bigint,
    libelle text DEFAULT '',
    paramselecteur text DEFAULT '',
    arrondi text DEFAULT '',
    donnee numeric DEFAULT 0,
    type integer DEFAULT 0,
    quarantaine integer DEFAULT 0
);

CREATE TABLE sequencephoto (
    no_sequencephoto bigserial PRIMARY KEY,
    nom text DEFAULT ''
);

CREATE TABLE soldeentete (
    no_soldeentete bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    date_debut timestamp,
    date_fin timestamp,
    promo boolean DEFAULT false
);

CREATE TABLE soldemagasin (
    no_soldemagasin bigserial PRIMARY KEY,
    no_soldeentete bigint,
    no_magasin bigint
);

CREATE TABLE soldeprix (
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

CREATE TABLE sous_famille (
    no_sous_famille bigserial PRIMARY KEY,
    code_rfs text DEFAULT '',
    libelle text DEFAULT '',
    no_groupe_taxe bigint,
    -- The default season of a sub-family (SaisieCdeRec reads it for new articles).
    no_saison bigint
);

CREATE TABLE tauxtaxe (
    no_tauxtaxe bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    taux numeric DEFAULT 0,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    no_taxe bigint,
    date timestamp,
    date_debut timestamp,
    date_fin timestamp,
    quarantaine integer DEFAULT 0
);

CREATE TABLE taxe (
    no_taxe bigserial PRIMARY KEY,
    no_groupe_taxe bigint,
    no_pays bigint,
    typetaxe integer DEFAULT 0,
    date_debut timestamp,
    no_tauxtaxe bigint,
    -- Read by the server-side treatments (022 MAJ* barcode files, MAJVTE sales repost).
    ordre integer DEFAULT 0
);

CREATE TABLE typecarte (
    no_typecarte bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    format_def_uid text DEFAULT '',
    paramobject text DEFAULT '',
    -- 035 TacheImportClient reads the card types out of quarantine.
    quarantaine integer DEFAULT 0
);

CREATE TABLE vendeur (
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
