-- B6: stock card (024 FicheStock), restocking priorities, labels, till statistics.

-- Stock card: ordered and received quantities kept on the article beside stock and qvt;
-- the start date of a collection (sales counted "since the collection").
ALTER TABLE article ADD COLUMN IF NOT EXISTS cde integer DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS qlv integer DEFAULT 0;
ALTER TABLE article ADD COLUMN IF NOT EXISTS qvt integer DEFAULT 0;
ALTER TABLE collection ADD COLUMN IF NOT EXISTS libelle text DEFAULT '';
ALTER TABLE collection ADD COLUMN IF NOT EXISTS date_debut timestamp;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS unite integer DEFAULT 0;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS tailleenvente integer DEFAULT 1;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS no_grille_taille bigint;
ALTER TABLE modele ADD COLUMN IF NOT EXISTS no_collection bigint;
ALTER TABLE libtaille ADD COLUMN IF NOT EXISTS no_grille_taille bigint;

-- Restocking priorities: one code per variant (critmod), the store codes in order ("12.7.30").
CREATE TABLE IF NOT EXISTS prioreappro (
    no_prioreappro bigserial PRIMARY KEY,
    no_critmod bigint UNIQUE,
    code_reappro text DEFAULT ''
);
