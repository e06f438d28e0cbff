-- Movement utilities (023_Mouvements Utilitaires/AddUtilitaires: reversal and copy of slips,
-- SuppressionDesNegatif of unfinished slips): columns their SQL reads.
ALTER TABLE entcde
    ADD COLUMN IF NOT EXISTS parite numeric DEFAULT 1,
    ADD COLUMN IF NOT EXISTS no_double_monnaie bigint;
ALTER TABLE ligcde
    ADD COLUMN IF NOT EXISTS flag integer DEFAULT 0;
ALTER TABLE detcde
    ADD COLUMN IF NOT EXISTS metriqueqte integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS metriquepv integer DEFAULT 0;
ALTER TABLE detmvt
    ADD COLUMN IF NOT EXISTS no_detcde bigint;
ALTER TABLE entmvt
    ADD COLUMN IF NOT EXISTS t_lastmodif timestamp DEFAULT now();
ALTER TABLE mvtmagasin
    ADD COLUMN IF NOT EXISTS t_lastmodif timestamp DEFAULT now();
