-- Settings store (037 norroZo.Parametre.MetierParametre) and internal mailbox (037 norroZo.IMail.MetierMsg).
-- params_*: one row per setting whose value differs from its default, by level: shared (params_base),
-- store (params_magasin), profile (params_profil), store and profile (params_magasin_profil).
CREATE TABLE params_base (
    no_params_base bigserial PRIMARY KEY,
    params_key text NOT NULL DEFAULT '',
    params_value text,
    quarantaine integer NOT NULL DEFAULT 0
);

CREATE TABLE params_magasin (
    no_params_magasin bigserial PRIMARY KEY,
    no_magasin bigint,
    params_key text NOT NULL DEFAULT '',
    params_value text,
    quarantaine integer NOT NULL DEFAULT 0
);

CREATE TABLE params_profil (
    no_params_profil bigserial PRIMARY KEY,
    no_profil bigint,
    params_key text NOT NULL DEFAULT '',
    params_value text,
    quarantaine integer NOT NULL DEFAULT 0
);

CREATE TABLE params_magasin_profil (
    no_params_magasin_profil bigserial PRIMARY KEY,
    no_magasin bigint,
    no_profil bigint,
    params_key text NOT NULL DEFAULT '',
    params_value text,
    quarantaine integer NOT NULL DEFAULT 0
);

-- Internal messages: the message (body "text/plain[<base64>]"), one imessageprofil row per profile
-- and folder (INBOX, SENT, TRASH, ANNOUNCE; shown 0 unread, 1 read), attachments stored once
-- (piece_jointe, matched on md5 and size) in base64 blocks of 32000 bytes (piece_jointe_data).
CREATE TABLE imessage (
    no_imessage bigserial PRIMARY KEY,
    dateposted timestamp,
    fromname text NOT NULL DEFAULT '',
    subject text NOT NULL DEFAULT '',
    message text NOT NULL DEFAULT '',
    toname text NOT NULL DEFAULT '',
    havepj integer NOT NULL DEFAULT 0,
    priority integer NOT NULL DEFAULT 1,
    quarantaine integer NOT NULL DEFAULT 0
);

CREATE TABLE imessageprofil (
    no_imessageprofil bigserial PRIMARY KEY,
    no_imessage bigint,
    no_profil bigint,
    shown integer NOT NULL DEFAULT 0,
    directory text NOT NULL DEFAULT 'INBOX',
    date_modified timestamp
);

CREATE TABLE piece_jointe (
    no_piece_jointe bigserial PRIMARY KEY,
    nom text NOT NULL DEFAULT '',
    type text NOT NULL DEFAULT '',
    size integer NOT NULL DEFAULT 0,
    md5 text NOT NULL DEFAULT '',
    total_block integer NOT NULL DEFAULT 0,
    nb_block integer NOT NULL DEFAULT 0
);

CREATE TABLE piece_jointe_imessage (
    no_piece_jointe_imessage bigserial PRIMARY KEY,
    no_imessage bigint,
    no_piece_jointe bigint,
    nom text NOT NULL DEFAULT ''
);

CREATE TABLE piece_jointe_data (
    no_piece_jointe bigint,
    data text NOT NULL DEFAULT '',
    ordre integer NOT NULL DEFAULT 0
);

-- nb_block counts the blocks received.
CREATE OR REPLACE FUNCTION piece_jointe_data_recu() RETURNS trigger AS $$
BEGIN
    UPDATE piece_jointe SET nb_block = nb_block + 1 WHERE no_piece_jointe = NEW.no_piece_jointe;
    RETURN NEW;
END;
$$ LANGUAGE plpgsql;
CREATE TRIGGER piece_jointe_data_recu AFTER INSERT ON piece_jointe_data
    FOR EACH ROW EXECUTE FUNCTION piece_jointe_data_recu();

-- Groups of profiles (system notices go to the group named after the notice type) and mailing lists.
CREATE TABLE groupe_profils (
    no_groupe_profils bigserial PRIMARY KEY,
    groupname text NOT NULL DEFAULT '',
    rights text NOT NULL DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);

CREATE TABLE groupe_profils_composition (
    no_groupe_profils_composition bigserial PRIMARY KEY,
    no_groupe_profils bigint,
    no_profil bigint,
    actif boolean NOT NULL DEFAULT true
);

CREATE TABLE listediffusion (
    no_listediffusion bigserial PRIMARY KEY,
    libelle text NOT NULL DEFAULT '',
    destinataires text NOT NULL DEFAULT '',
    no_profil bigint,
    shared boolean NOT NULL DEFAULT false,
    quarantaine integer NOT NULL DEFAULT 0
);
