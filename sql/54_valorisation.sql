-- Stock revaluation (023_Mouvements Valorisation): the movement list reads the quarantine flag of
-- the links between a profile's price entries and the receipt lines to revalue.
ALTER TABLE valorisationlien
    ADD COLUMN IF NOT EXISTS quarantaine integer DEFAULT 0;
