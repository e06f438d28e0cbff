using System;
using System.Collections.Generic;
using System.Data;
using GestionBase.ClassWrite;
using RepGestionSQL;

namespace Ventes
{
    /// <summary>
    /// Les comptes d'un membre (avoirs, crédits, arrhes, acomptes ...) : le solde de chaque mode de
    /// règlement à une date, lu dans la table compte.
    /// </summary>
    public class OComptes : List<OComptes.Compte>
    {
        /// <summary>
        /// Le solde d'un mode de règlement.
        /// </summary>
        public class Compte
        {
            public string No_Reglement = "";
            public string Libelle = "";
            public decimal Montant = 0;
        }

        /// <summary>
        /// Total de tous les comptes.
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal Total = 0;
                foreach (Compte C in this) Total += C.Montant;
                return Total;
            }
        }

        /// <summary>
        /// Lit les comptes non nuls du membre, par mode de règlement, jusqu'à la date donnée
        /// (mouvements des journées de vente de cette date ou d'avant).
        /// </summary>
        public static OComptes CreateToMembre(string No_Membre, DateTime Date, SQLDirectReader Source)
        {
            OComptes Comptes = new OComptes();
            if (string.IsNullOrEmpty(No_Membre)) return Comptes;
            SQLDirectReader Lecture = Lecteur(Source);
            Lecture.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand Cmd = Reader.SQLConnection.CreateCommand())
                {
                    Cmd.CommandText = "SELECT r.no_reglement, r.libelle, SUM(c.montant) FROM compte AS c "
                        + "JOIN modreg AS m ON (m.no_modreg = c.no_modreg) "
                        + "JOIN reglement AS r ON (r.no_reglement = m.no_reglement) "
                        + "LEFT JOIN ligvte AS l ON (l.no_ligvte = m.no_ligvte) "
                        + "LEFT JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                        + "WHERE c.no_membre = CAST(@membre AS bigint) AND c.quarantaine = 0 AND (e.date_vte IS NULL OR e.date_vte < @lendemain) "
                        + "GROUP BY r.no_reglement, r.libelle HAVING SUM(c.montant) <> 0 ORDER BY r.libelle";
                    Parametre(Cmd, "membre", No_Membre);
                    Parametre(Cmd, "lendemain", Date.Date.AddDays(1));
                    using (IDataReader Rd = Cmd.ExecuteReader())
                    {
                        while (Rd.Read())
                        {
                            Compte C = new Compte();
                            C.No_Reglement = Convert.ToString(Rd.GetValue(0));
                            C.Libelle = Rd.IsDBNull(1) ? "" : Rd.GetString(1);
                            C.Montant = Rd.GetDecimal(2);
                            Comptes.Add(C);
                        }
                    }
                }
            };
            Lecture.Execute(Source);
            return Comptes;
        }

        /// <summary>
        /// Un lecteur sur la connexion de la source (ou sur le pool quand elle n'en tient pas).
        /// </summary>
        internal static SQLDirectReader Lecteur(SQLDirectReader Source)
        {
            if (Source != null && Source.SQLConnection != null) return new SQLDirectReader(Source.SQLConnection);
            return new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
        }

        internal static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter P = Cmd.CreateParameter();
            P.ParameterName = Nom;
            P.Value = Valeur ?? DBNull.Value;
            Cmd.Parameters.Add(P);
        }
    }

    /// <summary>
    /// Les bons d'un membre encore valables à une date (émis, non rendus, non périmés), dans une
    /// monnaie.
    /// </summary>
    public class OBons : List<TBon>
    {
        /// <summary>
        /// Total des bons.
        /// </summary>
        public decimal Total
        {
            get
            {
                decimal Total = 0;
                foreach (TBon B in this) Total += B.Montant;
                return Total;
            }
        }

        public static OBons CreateToMembre(string No_Membre, DateTime Date, string No_Monnaies, SQLDirectReader Source)
        {
            OBons Bons = new OBons();
            if (string.IsNullOrEmpty(No_Membre)) return Bons;
            List<string> Numeros = new List<string>();
            SQLDirectReader Lecture = OComptes.Lecteur(Source);
            Lecture.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand Cmd = Reader.SQLConnection.CreateCommand())
                {
                    Cmd.CommandText = "SELECT no_bon FROM bon WHERE no_membre = CAST(@membre AS bigint) AND quarantaine = 0 "
                        + "AND date_retour IS NULL AND (date_emis IS NULL OR date_emis < @lendemain) "
                        + "AND (date_validite IS NULL OR date_validite >= @jour) "
                        + "AND (@monnaies = '' OR no_monnaies = CAST(NULLIF(@monnaies, '') AS bigint)) ORDER BY date_emis, no_bon";
                    OComptes.Parametre(Cmd, "membre", No_Membre);
                    OComptes.Parametre(Cmd, "lendemain", Date.Date.AddDays(1));
                    OComptes.Parametre(Cmd, "jour", Date.Date);
                    OComptes.Parametre(Cmd, "monnaies", No_Monnaies ?? "");
                    using (IDataReader Rd = Cmd.ExecuteReader())
                    {
                        while (Rd.Read()) Numeros.Add(Convert.ToString(Rd.GetValue(0)));
                    }
                }
            };
            Lecture.Execute(Source);
            // Chaque bon est lu par sa classe table, une fois la liste des numéros fermée.
            foreach (string No_Bon in Numeros)
            {
                TBon Bon = TBon.CreateOnBon(No_Bon, Source);
                if (Bon.ReadOk()) Bons.Add(Bon);
            }
            return Bons;
        }
    }
}
