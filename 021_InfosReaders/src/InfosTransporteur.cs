/*
 * Loads carrier records from SQL into read-only objects. CreateFromNos and CreateForPays each
 * build a SELECT whose columns come from GetSqlFields under the alias "transpo", pass a list
 * through the reader's ContextData, and subscribe loadFromNo_DatasTraitment, which turns every row
 * into an instance through CreateFromDataReader. CreateFromNo wraps CreateFromNos for a single
 * number. The constructor is private, so fields are only ever set inside this class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;



namespace InfosReaders
{




    [Obsolete()]
    public class InfosTransporteur : IInfosReader
    {

        private string _NoTransporteur = "";
        /// <summary>
        /// Translated placeholder name, kept by Empty and replaced by CreateFromDataReader.
        /// </summary>
        private string _Nom = LoadResources.LoadPack.Translate("Indéterminé!");
        private string _NoSite = "";
        private string _NoSousFamille = "";
        private sydaZo.Parametrage.TypeTransporteur _TypeTransporteur;
        private string _WebserviceParams = "";




        public string NoTransporteur => _NoTransporteur;
        public string Nom => _Nom;
        public string NoSite => _NoSite;
        public string NoSousFamille => _NoSousFamille;
        public sydaZo.Parametrage.TypeTransporteur TypeTransporteur => _TypeTransporteur;
        public string WebserviceParams => _WebserviceParams;
        /// <summary>
        /// Builds a new instance on every access, holding empty strings, the placeholder name and
        /// the enum's default value.
        /// </summary>
        public static InfosTransporteur Empty => new InfosTransporteur();







        private InfosTransporteur()
        {
        }

        public static string GetSqlFields(string libtransporteur_alias)
        {
            // Each column is renamed with the alias as prefix, so alias "t" gives "t.nom AS
            // t_nom"; this lets several carrier tables share one row, and CreateFromDataReader
            // looks up the same prefixed names.
            return string.Format("{0}.no_si_transporteur AS {0}_no_si_transporteur, {0}.nom AS {0}_nom, {0}.no_si_site AS {0}_no_si_site, {0}.no_sous_famille AS {0}_no_sous_famille, {0}.type_transporteur AS {0}_type_transporteur, {0}.webservicecfg AS {0}_webservicecfg", libtransporteur_alias);
        }
        /// <summary>
        /// Créer via requête SQL
        /// </summary>
        public static InfosTransporteur CreateFromNo(TemplateObjet.ProgressTraitment LoadingTraitment, RepGestionSQL.ISqlConnectionsPool SqlPool, string No)
        {
            InfosTransporteur[] trans = CreateFromNos(LoadingTraitment, SqlPool, new string[] { No });
            // Returns null when no row matches; otherwise the first row read is returned.
            if (trans.Length < 1) return null;

            return trans[0];
        }
        /// <summary>
        /// Créer via requête SQL
        /// </summary>
        public static InfosTransporteur[] CreateForPays(TemplateObjet.ProgressTraitment LoadingTraitment, RepGestionSQL.ISqlConnectionsPool SqlPool, params string[] NoPays)
        {
            // Rows come from the freight grid, so a carrier with several non-quarantined grid rows
            // for the given countries is added once per row.
            RepGestionSQL.SQLDirectReader SqlTraitment = new RepGestionSQL.SQLDirectReader(SqlPool,
                "SELECT " + GetSqlFields("transpo")
                + " FROM si_grille_fports AS grille"
                + " LEFT JOIN si_transporteur AS transpo ON (transpo.no_si_transporteur = grille.no_si_transporteur)"
                + " WHERE grille.quarantaine = 0"
                + " AND transpo.quarantaine = 0"
                + " AND grille.no_pays IN (" + RepCommon.StringSQL.GenerationIN(NoPays) + ")");

            List<InfosTransporteur> Trans = new List<InfosTransporteur>();
            // The static row handler reaches the result list only through ContextData, so it is
            // set before Execute runs.
            SqlTraitment.ContextData = Trans;
            SqlTraitment.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(loadFromNo_DatasTraitment);
            SqlTraitment.Execute(LoadingTraitment);

            return Trans.ToArray();
        }
        /// <summary>
        /// Créer via requête SQL
        /// </summary>
        public static InfosTransporteur[] CreateFromNos(TemplateObjet.ProgressTraitment LoadingTraitment, RepGestionSQL.ISqlConnectionsPool SqlPool, params string[] Nos)
        {
            RepGestionSQL.SQLDirectReader SqlTraitment = new RepGestionSQL.SQLDirectReader(SqlPool,
                "SELECT " + GetSqlFields("transpo")
                + " FROM si_transporteur AS transpo"

                + " WHERE transpo.no_si_transporteur IN (" + RepCommon.StringSQL.GenerationIN(Nos) + ")");

            List<InfosTransporteur> Trans = new List<InfosTransporteur>();
            SqlTraitment.ContextData = Trans;
            SqlTraitment.DatasTraitment += new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(loadFromNo_DatasTraitment);
            SqlTraitment.Execute(LoadingTraitment);

            return Trans.ToArray();
        }
        private static void loadFromNo_DatasTraitment(RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
        {
            List<InfosTransporteur> Trans = (List<InfosTransporteur>)Reader.ContextData;
            while (SqlDataResult.DataReader.Read())
            {
                // Checks for cancellation once per row before mapping it.
                Reader.CancelCheck();

                // The alias "transpo" matches the one both queries pass to GetSqlFields.
                Trans.Add(InfosTransporteur.CreateFromDataReader("transpo", SqlDataResult.DataReader));
            }
        }
        /// <summary>
        /// Trouve les champs dans un résultat de lecture SQL
        /// Exige d'avoir au préalable reproduit les champs produits par GetSqlFields
        /// </summary>
        public static InfosTransporteur CreateFromDataReader(string alias, IDataReader DataReader)
        {
            InfosTransporteur Trans = new InfosTransporteur();

            // Columns are found by name through GetOrdinal, so their order in the SELECT does not
            // matter; a missing column makes GetOrdinal throw.
            Trans._NoTransporteur = DataReader.GetString(DataReader.GetOrdinal(alias + "_no_si_transporteur"));
            if (Trans._NoTransporteur == null) Trans._NoTransporteur = "";
            Trans._Nom = DataReader.GetString(DataReader.GetOrdinal(alias + "_nom"));
            Trans._NoSite = DataReader.GetString(DataReader.GetOrdinal(alias + "_no_si_site"));
            Trans._NoSousFamille = DataReader.GetString(DataReader.GetOrdinal(alias + "_no_sous_famille"));
            // The stored integer is cast straight to the enum, so a value with no named member is
            // kept as that number.
            Trans._TypeTransporteur = (sydaZo.Parametrage.TypeTransporteur)DataReader.GetInt32(DataReader.GetOrdinal(alias + "_type_transporteur"));
            Trans._WebserviceParams = DataReader.GetString(DataReader.GetOrdinal(alias + "_webservicecfg"));

            return Trans;
        }






        public string ToString(TemplateObjet.ParamsControl.IParamsValues UserParams)
        {
            // Returns only the styled carrier name.
            return TemplateObjet.API.FormatString.Style(_Nom);
        }
        
    }
}
