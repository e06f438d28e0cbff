-- Service articles sold with a service ticket (032 norteRo.Metier.Vente.MetierTicketService).
SET client_min_messages = warning;

CREATE TABLE IF NOT EXISTS ticketservice (
    no_critmod bigint PRIMARY KEY,
    titre text NOT NULL DEFAULT '',
    texte text NOT NULL DEFAULT ''
);
