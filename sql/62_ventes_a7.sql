-- The till (045 Ventes, 018 prepaid cards, 029 batch promotions): columns their code reads that the
-- other files of sql/ do not create.
SET client_min_messages = warning;

-- Prepaid card types in quarantine are not sold (018 CartePrePayee loads "WHERE p.quarantaine = 0").
CREATE TABLE IF NOT EXISTS cp_param (no_cp_param bigserial PRIMARY KEY);
ALTER TABLE cp_param
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;
