-- The till (045 OVentes.12, end of ticket): fixed voucher amounts per article of an automatic
-- gift-voucher parameter set (paramchauto, type CritmodSeuilRemise).
SET client_min_messages = warning;

CREATE TABLE IF NOT EXISTS critmodchauto (
    no_paramchauto bigint,
    no_article bigint,
    montant numeric DEFAULT 0
);
