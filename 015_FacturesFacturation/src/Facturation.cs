/*
 * Builds a print preview of invoices given by number. PrintFacture hands an EtatFacture and a
 * culture to VReporter. The report reads each invoice with its issuing shop, recipient and note in
 * one query, and turns each row into a table of four lines. The database connection comes from the
 * shared pool and is given back after the read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LienSGBDM.Impressions;
using LoadResources;
using RepGestionSQL;

namespace Factures.Facturation
{
    /// <summary>
    /// Impression des factures.
    /// </summary>
    public static class Facturation
    {
        /// <summary>
        /// Construit l'état des factures données et ouvre son aperçu au-dessus d'Owner
        /// (culture de l'interface si Culture est null).
        /// </summary>
        public static Form PrintFacture(VForm Owner, string[] NoFactures, CultureInfo Culture)
        {
            // A null culture falls back to LoadPack.CurrentCulture, so the report is translated in
            // the interface language.
            return VReporter.BuildAndPreview(Owner, new EtatFacture(NoFactures), Culture ?? LoadPack.CurrentCulture);
        }
    }

    /// <summary>
    /// État des factures : pour chacune, son numéro, son magasin émetteur (nom, adresse), son
    /// destinataire (magasin ou société) et sa note.
    /// </summary>
    public class EtatFacture : VReport.IVReportBuilder, IReportPreview
    {
        private readonly string[] _NoFactures;

        public EtatFacture(string[] NoFactures)
        {
            // A null list becomes empty, so Build runs the query with an empty array and yields a
            // report with no table.
            _NoFactures = NoFactures ?? new string[0];
        }

        public VReport.VReport Build(CultureInfo Culture)
        {
            VReport.VReport rep = new VReport.VReport(LoadPack.Translate(Culture, "Facture"), Culture);
            List<long> nos = new List<long>();
            // Blank entries are skipped; any other entry must parse as a whole number, otherwise
            // Convert.ToInt64 throws before any connection is taken.
            foreach (string n in _NoFactures)
                if (!string.IsNullOrWhiteSpace(n))
                    nos.Add(Convert.ToInt64(n));
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    // Left joins keep an invoice whose shops or company are missing. The recipient
                    // is the receiving shop's name, else the company's, else empty. Address pieces
                    // are joined with spaces and trimmed: no address1, postcode 75001 and town
                    // Paris give "75001 Paris".
                    cmd.CommandText = "SELECT f.no_facture, me.nom, trim(coalesce(me.adresse1, '') || ' ' || coalesce(me.code_postal, '') || ' ' || coalesce(me.ville, '')), "
                                    + "coalesce(md.nom, s.nom, ''), coalesce(f.note, '') FROM facture AS f "
                                    + "LEFT JOIN magasin AS me ON (me.no_magasin = f.no_magasin) LEFT JOIN magasin AS md ON (md.no_magasin = f.no_magasine) "
                                    + "LEFT JOIN societe AS s ON (s.no_societe = f.no_societe) WHERE f.no_facture = ANY(@p0) ORDER BY f.no_facture";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p0";
                    // All numbers go as one array parameter matched with ANY. A number given twice
                    // therefore still yields one table, and tables follow invoice number order.
                    p.Value = nos.ToArray();
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            VReport.VReportTable t = rep.AddTable(LoadPack.StringFormat("Facture n° {0}", r.GetValue(0)), "", "");
                            // Only the issuer name can be null here; the other text columns are
                            // wrapped in coalesce in the query.
                            t.AddLigne(LoadPack.Translate(Culture, "Magasin émetteur"), r.IsDBNull(1) ? "" : r.GetString(1));
                            t.AddLigne("", r.GetString(2));
                            t.AddLigne(LoadPack.Translate(Culture, "Destinataire"), r.GetString(3));
                            t.AddLigne(LoadPack.Translate(Culture, "Note"), r.GetString(4));
                        }
                }
            }
            finally
            {
                // Released in finally so a failing query still returns the connection to the pool.
                pool.ReleaseConnection(c);
            }
            return rep;
        }

        public Form CreatePreview(CultureInfo Culture)
        {
            return new VReport.VReportPreview(Build(Culture));
        }
    }
}
