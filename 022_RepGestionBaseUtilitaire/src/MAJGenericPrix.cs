/*
 * Finds the purchase and sale prices of an article, plus two tax multipliers, for a critmod, store
 * and size on a given date. GuessPrice first queries for an exact critmod and store match. If that
 * result has a zero pa or pva, it runs a broader query across the whole model. Both queries go
 * through lecture, which runs the SQL on the replicator context and copies columns by position
 * into an InfoArticle. The two SELECT lists must therefore keep the same column order.
 */
using RepGestionBase;
using RepCommon;
using RepGestionSQL;
using System;
using System.Text;

namespace RepGestionBase.Utilitaire
{
  public abstract class MAJGenericPrix : MAJGeneric
  {
    /// <summary>
    /// Price and tax values filled in by lecture. If the reader callback never runs, every numeric
    /// field stays at zero.
    /// </summary>
    protected class InfoArticle
    {
      public string no_article;
      public decimal pa, pahc, pa2, pahc2, pva, pvb, pvc, pvd, pve, pvf, pv2; 
      /// <summary>
      /// Multipliers of the form 1 + rate. For example, a rate of 0.2 gives 1.2, and a missing rate
      /// gives 1.
      /// </summary>
      public decimal taxe1, taxe2;
    }

    /// <summary>
    /// Returns the closest priced article in the same model. It prefers exact critmod and store
    /// matches, then the nearest size.
    /// </summary>
    protected MAJGenericPrix.InfoArticle GuessPrice(string No_Critmod, string No_Magasin, string No_LibTaille, DateTime DatesTaxes)
    {
      StringBuilder queryReadPrix = new StringBuilder();

      queryReadPrix.Append("SELECT a.no_article, a.no_magasin, a.no_critmod, t.ordre, a.pa, a.pa_hc, a.pva, a.pvb, a.pvc, a.pvd, a.pve, a.pvf, 1 + COALESCE(tt1.taux, 0), 1 + COALESCE(tt2.taux, 0) ");
      queryReadPrix.Append("FROM article AS a LEFT JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) ");
      queryReadPrix.AppendFormat("LEFT JOIN libtaille AS ot ON (ot.no_libtaille = '{0}') ", EscapeSQL(No_LibTaille));
      queryReadPrix.Append("LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) ");
      queryReadPrix.Append("LEFT JOIN modele AS mod ON (mod.no_modele = c.no_modele) ");
      queryReadPrix.Append("LEFT JOIN magasin AS mag ON (mag.no_magasin = a.no_magasin) ");
      queryReadPrix.Append("LEFT JOIN taxe AS t1 ON (t1.no_groupe_taxe = mod.no_groupe_taxe AND t1.no_pays = mag.no_pays AND t1.ordre = 1) ");
      queryReadPrix.Append("LEFT JOIN taxe AS t2 ON (t2.no_groupe_taxe = mod.no_groupe_taxe AND t2.no_pays = mag.no_pays AND t2.ordre = 10) ");
      // A rate applies when date_debut <= date < date_fin, so a rate whose date_fin equals the
      // given date is excluded.
      queryReadPrix.AppendFormat("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = t1.no_taxe AND tt1.date_debut <= '{0}' AND tt1.date_fin > '{0}') ", StringSQL.FormatSQLDate(DatesTaxes));
      queryReadPrix.AppendFormat("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = t2.no_taxe AND tt2.date_debut <= '{0}' AND tt2.date_fin > '{0}') ", StringSQL.FormatSQLDate(DatesTaxes));
      // Keeps only rows with a nonzero pva and picks the nearest size rank. For example, if the
      // requested size has ordre 3 and candidates have 2 and 5, the distances are 1 and 2, so
      // ordre 2 wins.
      queryReadPrix.AppendFormat("WHERE a.no_critmod = '{0}' AND a.no_magasin = '{1}' and a.pva <> 0 ORDER BY ABS(t.ordre - ot.ordre)  LIMIT 1", EscapeSQL(No_Critmod), EscapeSQL(No_Magasin));

      MAJGenericPrix.InfoArticle infos = lecture(_ContexteReplicateur, queryReadPrix);
      // A zero pa or pva counts as no usable price and triggers the broader search.
      if ((infos == null) || (infos.pa == 0 || infos.pva == 0))
      {
        queryReadPrix = new StringBuilder();
        queryReadPrix.Append("SELECT a.no_article, a.no_magasin, a.no_critmod, t.ordre, a.pa, a.pa_hc, a.pva, a.pvb, a.pvc, a.pvd, a.pve, a.pvf, 1 + COALESCE(tt1.taux, 0), 1 + COALESCE(tt2.taux, 0) ");
        queryReadPrix.Append("FROM article AS a LEFT JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) ");
        queryReadPrix.Append("LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) ");
        queryReadPrix.Append("LEFT JOIN modele AS mod ON (mod.no_modele = c.no_modele) ");
        queryReadPrix.Append("LEFT JOIN magasin AS mag ON (mag.no_magasin = a.no_magasin) ");
        queryReadPrix.Append("LEFT JOIN taxe AS t1 ON (t1.no_groupe_taxe = mod.no_groupe_taxe AND t1.no_pays = mag.no_pays AND t1.ordre = 1) ");
        queryReadPrix.Append("LEFT JOIN taxe AS t2 ON (t2.no_groupe_taxe = mod.no_groupe_taxe AND t2.no_pays = mag.no_pays AND t2.ordre = 10) ");
        queryReadPrix.AppendFormat("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = t1.no_taxe AND tt1.date_debut <= '{0}' AND tt1.date_fin > '{0}') ", StringSQL.FormatSQLDate(DatesTaxes));
        queryReadPrix.AppendFormat("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = t2.no_taxe AND tt2.date_debut <= '{0}' AND tt2.date_fin > '{0}') ", StringSQL.FormatSQLDate(DatesTaxes));
        queryReadPrix.AppendFormat("LEFT JOIN libtaille AS ot ON (ot.no_libtaille = '{0}') ", EscapeSQL(No_LibTaille));

        // Searches every critmod of the same model in any store. Rows are ordered by store code
        // distance, then size rank distance, then critmod code distance.
        queryReadPrix.AppendFormat("WHERE c.no_modele IN (SELECT m.no_modele FROM critmod AS m WHERE m.no_critmod = '{0}') ORDER BY ABS(a.no_magasin - '{1}'), ABS(t.ordre - ot.ordre), ABS(a.no_critmod - '{0}') LIMIT 1", EscapeSQL(No_Critmod), EscapeSQL(No_Magasin));
        infos = lecture(_ContexteReplicateur, queryReadPrix);
      }
      return infos;
    }

    private static string EscapeSQL(string value)
    {
      // Doubles single quotes so the value stays inside its SQL string literal, e.g. O'Neil
      // becomes O''Neil.
      return value == null ? null : value.Replace("'", "''");
    }

    private InfoArticle lecture(ContexteReplicateur ContexteMetier, StringBuilder queryReadPrix)
    {
      InfoArticle infos = new InfoArticle();
      // Reads columns by index, so indexes 4 to 13 must match the SELECT order. Columns 0 to 3 are
      // never read.
      ContexteMetier.SQLReader(queryReadPrix.ToString(), delegate(SQLReaderResult data)
      {
        infos.pa = data.DataReader.GetDecimal(4);
        infos.pahc = data.DataReader.GetDecimal(5);
        infos.pva = data.DataReader.GetDecimal(6);
        infos.pvb = data.DataReader.GetDecimal(7);
        infos.pvc = data.DataReader.GetDecimal(8);
        infos.pvd = data.DataReader.GetDecimal(9);
        infos.pve = data.DataReader.GetDecimal(10);
        infos.pvf = data.DataReader.GetDecimal(11);

        // These second price fields are never queried and are always reset to zero.
        infos.pa2 = 0;
        infos.pahc2 = 0;
        infos.pv2 = 0;

        infos.taxe1 = data.DataReader.GetDecimal(12);
        infos.taxe2 = data.DataReader.GetDecimal(13);
      }
      );
      return infos;
    }
  }
}
