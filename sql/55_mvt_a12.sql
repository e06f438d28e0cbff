-- Movement entry wizard (023 Mvt/): settings of a movement kept on its header mvtmagasin.
ALTER TABLE mvtmagasin
    ADD COLUMN IF NOT EXISTS no_membre bigint,
    ADD COLUMN IF NOT EXISTS coef_pa_cde numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS frais numeric DEFAULT 0,
    ADD COLUMN IF NOT EXISTS frais_coef numeric,
    ADD COLUMN IF NOT EXISTS textinfo text DEFAULT '',
    ADD COLUMN IF NOT EXISTS tarification integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS politique integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS politiquepa integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS politiquepv integer DEFAULT 0,
    ADD COLUMN IF NOT EXISTS negatif boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS pcmanuel boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS pvmanuel boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS autocoef boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS typedefaut boolean DEFAULT false,
    ADD COLUMN IF NOT EXISTS datevaleur timestamp,
    ADD COLUMN IF NOT EXISTS date_validation timestamp;
