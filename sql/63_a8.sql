-- Receipt printing, end of day, till statistics (A8): columns the printouts read, the day-closing
-- columns and the server-side check of a sales day.
SET client_min_messages = warning;

-- The shop's address on tickets and invoice slips
CREATE TABLE IF NOT EXISTS magasin (no_magasin bigserial PRIMARY KEY);
ALTER TABLE magasin
    ADD COLUMN IF NOT EXISTS adresse1 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS adresse2 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS adresse3 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS code_postal text DEFAULT '',
    ADD COLUMN IF NOT EXISTS tel1 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS fax text DEFAULT '',
    ADD COLUMN IF NOT EXISTS mail1 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS web1 text DEFAULT '',
    ADD COLUMN IF NOT EXISTS no_pays bigint;

-- End of day: the day is closed and keeps the result of controlevente()
CREATE TABLE IF NOT EXISTS entvte (no_entvte bigserial PRIMARY KEY);
ALTER TABLE entvte
    ADD COLUMN IF NOT EXISTS findejournee boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS controle text DEFAULT '';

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

-- Payment types whose deposit is counted blind (RBAvengle)
CREATE TABLE IF NOT EXISTS reglement (no_reglement bigserial PRIMARY KEY);
ALTER TABLE reglement
    ADD COLUMN IF NOT EXISTS remiseaveugle boolean DEFAULT false;

-- Companies an invoice can be made out to (015 PanelFacturationSociete)
CREATE TABLE IF NOT EXISTS societe (no_societe bigserial PRIMARY KEY);
ALTER TABLE societe
    ADD COLUMN IF NOT EXISTS nom text DEFAULT '';
