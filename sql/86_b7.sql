-- B7: the point of sale (OVentes).
-- Customer reservations, orders and quotes the till links to a sale (F5, GestionVteBis.Reservation.ListeReservation).
CREATE TABLE IF NOT EXISTS si_entcdecli (
    no_si_entcdecli bigserial PRIMARY KEY,
    no_magasin bigint,
    no_membre bigint,
    typecommande integer DEFAULT 1,
    montanttotal numeric DEFAULT 0,
    date_cde date,
    date_annulation date
);

-- What the sale window reads when it opens a sales day (OVentes._Run): the shop's company and its
-- cheque order, the day's closing flags.
CREATE TABLE IF NOT EXISTS societe (no_societe bigserial PRIMARY KEY);
ALTER TABLE societe ADD COLUMN IF NOT EXISTS ordrecheque text DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_societe bigint;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS cloture boolean DEFAULT false;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS findejournee boolean DEFAULT false;
