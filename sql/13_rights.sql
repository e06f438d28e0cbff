-- Users' profiles and their rights (front end, IOLicence.Rights.FromString).
-- rights: the rights' code names (IOLicence.CSTRights) separated by ';' ("*": every right).
-- token: the profile's kind (IOLicence.TokenKind: 1 Administrateur, 2 Supervisor, 3 ChefDeRayon, 4 Vendeur, 5 Poste, 6 Patient).
CREATE TABLE profil (
    no_profil bigserial PRIMARY KEY,
    utilisateur text NOT NULL DEFAULT '',
    password text NOT NULL DEFAULT '',
    rights text NOT NULL DEFAULT '',
    token integer NOT NULL DEFAULT 0,
    no_magasin bigint,
    datafilters text NOT NULL DEFAULT '',
    icon bytea,
    quarantaine integer NOT NULL DEFAULT 0
);

-- The administrator's profile (number 16384, as the code names it), with every right.
INSERT INTO profil (no_profil, utilisateur, rights, token) VALUES (16384, 'admin', '*', 1);
SELECT setval('profil_no_profil_seq', 16384);
