-- The till (045 Ventes, 029 batch promotions, 018 prepaid cards, 032 service tickets, 015 invoicing):
-- tables that their code reads and that no other file of sql/ creates (their columns on the shared
-- tables are in 20_tables.sql), and the check of a sales day.

-- Batch promotions (029 GestionVte.Lot.GestionPromo.Promo.Load): a plan (lotplan) runs between two
-- dates in the shops of lotplanmagasin; its groups (promogroup) give the discount, each unit
-- (promounite) asks a quantity of the articles that its XML filter selects.
CREATE TABLE lotplan (
    no_lotplan bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    datedebut timestamp,
    datefin timestamp
);

CREATE TABLE lotplanmagasin (
    no_lotplan bigint,
    no_magasin bigint
);

CREATE TABLE promogroup (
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

CREATE TABLE promounite (
    no_promounite bigserial PRIMARY KEY,
    no_promogroup bigint,
    qte integer DEFAULT 1,
    filtrexml text DEFAULT ''
);

-- Touch key pads of the sale window (GestionVte.Tactile.ToucheTactilesXML in donnees), chosen by
-- the till options No_TactileBas / No_TactileDroite.
CREATE TABLE clavierstactile (
    no_clavierstactile bigserial PRIMARY KEY,
    libelle text DEFAULT '',
    donnees text DEFAULT ''
);

-- Service articles sold with a service ticket (032 norteRo.Metier.Vente.MetierTicketService).
CREATE TABLE ticketservice (
    no_critmod bigint PRIMARY KEY,
    titre text NOT NULL DEFAULT '',
    texte text NOT NULL DEFAULT ''
);

-- Companies an invoice can be made out to (015 PanelFacturationSociete)
CREATE TABLE societe (
    no_societe bigserial PRIMARY KEY,
    nom text DEFAULT '',
    -- The cheque order of the shop's company, read when the sale window opens a sales day (OVentes._Run).
    ordrecheque text DEFAULT ''
);

-- The till (045 OVentes.Enregistrement, end of ticket): fixed voucher amounts per article of an automatic
-- gift-voucher parameter set (paramchauto, type CritmodSeuilRemise).
CREATE TABLE critmodchauto (
    no_paramchauto bigint,
    no_article bigint,
    montant numeric DEFAULT 0
);

-- Customer reservations, orders and quotes the till (OVentes) links to a sale (F5, GestionVteBis.Reservation.ListeReservation).
CREATE TABLE si_entcdecli (
    no_si_entcdecli bigserial PRIMARY KEY,
    no_magasin bigint,
    no_membre bigint,
    typecommande integer DEFAULT 1,
    montanttotal numeric DEFAULT 0,
    date_cde date,
    date_annulation date
);

-- Check of a sales day: its tickets, the sum of their live lines and of their live payments
-- (discounts included), and the debit numbers whose two sums differ.
CREATE OR REPLACE FUNCTION controlevente(p_no_entvte bigint) RETURNS text AS $$
    SELECT 'tickets=' || count(*)
        || ';ventes=' || coalesce(sum(t.ventes), 0)
        || ';reglements=' || coalesce(sum(t.reglements), 0)
        || ';ecarts=' || coalesce(string_agg(CASE WHEN t.ventes <> t.reglements THEN t.n_debit::text END, ',' ORDER BY t.n_debit), '')
    FROM (SELECT l.n_debit,
                 (SELECT coalesce(sum(d.pvt), 0) FROM detvte AS d WHERE d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) AS ventes,
                 (SELECT coalesce(sum(m.rg), 0) FROM modreg AS m WHERE m.no_ligvte = l.no_ligvte AND m.quarantaine = 0) AS reglements
          FROM ligvte AS l
          WHERE l.no_entvte = p_no_entvte) AS t;
$$ LANGUAGE sql STABLE;
