-- Scheduled tasks (norroZo.Utilitaire.CronTache, run by RepDaemon). The code reads the numbers with
-- GetString and upper()s lastexecution, so numbers and dates are text; dates are universal time
-- 'yyyy-MM-dd HH:mm:ss' (RepCommon.StringSQL.FormatSQLUDateTime).
-- minutes heures jom mois annee jos: lists of values separated by ',' or '*' for every value.
-- options: the CronTabOptions flags as an integer. quarantaine: 0 for a live task.
CREATE SEQUENCE crontab_no_crontab_seq;
CREATE TABLE crontab (
    no_crontab text PRIMARY KEY DEFAULT nextval('crontab_no_crontab_seq')::text,
    no_profil text NOT NULL DEFAULT '',
    no_rep_replicateur text DEFAULT '',
    libelle text NOT NULL DEFAULT '',
    operation text NOT NULL DEFAULT '',
    args text NOT NULL DEFAULT '',
    options integer NOT NULL DEFAULT 0,
    minutes text NOT NULL DEFAULT '*',
    heures text NOT NULL DEFAULT '*',
    jom text NOT NULL DEFAULT '*',
    mois text NOT NULL DEFAULT '*',
    annee text NOT NULL DEFAULT '*',
    jos text NOT NULL DEFAULT '*',
    lastexecution text NOT NULL DEFAULT '',
    nextexecution text NOT NULL DEFAULT '',
    send_report_to text DEFAULT '',
    quarantaine integer NOT NULL DEFAULT 0
);
ALTER SEQUENCE crontab_no_crontab_seq OWNED BY crontab.no_crontab;

-- CronTache.InstructionSave writes a null owner or report address (system tasks); the task reader
-- reads them with GetString, so they are kept as ''.
CREATE FUNCTION crontab_sans_null() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    NEW.no_rep_replicateur := coalesce(NEW.no_rep_replicateur, '');
    NEW.send_report_to := coalesce(NEW.send_report_to, '');
    RETURN NEW;
END $$;
CREATE TRIGGER crontab_sans_null BEFORE INSERT OR UPDATE ON crontab
    FOR EACH ROW EXECUTE PROCEDURE crontab_sans_null();
