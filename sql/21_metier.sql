-- Columns that the business objects of RepMetier read and write (038 MetierVente: the sales day,
-- its cash rows, lines, details and payments) and that the table classes' tables lack.
SET client_min_messages = warning;

ALTER TABLE monnaies ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

ALTER TABLE magasin ADD COLUMN IF NOT EXISTS t_nomsociete text DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS t_symbole text DEFAULT '';
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS code_depot bigint;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS no_double_monnaie bigint;
ALTER TABLE magasin ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

ALTER TABLE entvte ADD COLUMN IF NOT EXISTS libelle text DEFAULT '';
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS cloture boolean DEFAULT false;
ALTER TABLE entvte ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

ALTER TABLE gestioncaisse ADD COLUMN IF NOT EXISTS remisebanque numeric DEFAULT 0;
ALTER TABLE gestioncaisse ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

ALTER TABLE ligvte ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;

ALTER TABLE detvte ADD COLUMN IF NOT EXISTS qteres integer DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS promo boolean DEFAULT false;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS remiseauto numeric DEFAULT 0;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS pvs numeric;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS nomaj boolean DEFAULT false;
ALTER TABLE detvte ADD COLUMN IF NOT EXISTS no_cp_carte bigint;

ALTER TABLE modreg ADD COLUMN IF NOT EXISTS verroutpe boolean DEFAULT false;

ALTER TABLE reglement ADD COLUMN IF NOT EXISTS comportementreglement integer DEFAULT 0;

ALTER TABLE modele ADD COLUMN IF NOT EXISTS unite integer DEFAULT 0;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS tailleenvente integer DEFAULT 1;
