using RepGestionBase;
using System;
using System.Collections.Generic;
using System.Data;
using Filters;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Bons d'entrée de marchandises : commandes fournisseurs (entcde, ligcde, detcde) et réceptions
    /// (entmvt, ligmvt, detmvt).
    /// </summary>
    public partial class MetierEntrer
    {
        /// <summary>Tables des modèles que le filtre des lignes de commandes peut viser.</summary>
        private const string FromLignesCde = "FROM ligcde AS l LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) "
            + "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)";

        /// <summary>
        /// Reporte à la date Nouvelle les lignes des commandes Entetes prévues le jour Ancienne et dont
        /// le modèle passe le filtre XMLFilter (vide : tous) ; rend le nombre de lignes reportées.
        /// </summary>
        public static int ChangementDateMassif(ContexteMetier Contexte, DateTime Ancienne, List<long> Entetes, string XMLFilter, DateTime Nouvelle)
        {
            if (Entetes == null || Entetes.Count == 0) return 0;
            FilterComponent filtre = new FilterComponent();
            filtre.FilterQuery(FromLignesCde);
            filtre.XMLFilter = XMLFilter;
            string condition = filtre.SQLFilter;

            List<string> lignes = new List<string>();
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                List<string> noms = new List<string>();
                for (int i = 0; i < Entetes.Count; i++)
                {
                    noms.Add("@e" + i);
                    Parametre(cmd, "@e" + i, Entetes[i]);
                }
                cmd.CommandText = "SELECT l.no_ligcde " + FromLignesCde
                    + " WHERE l.no_entcde IN (" + string.Join(", ", noms.ToArray()) + ")"
                    + " AND l.date_liv >= @debut AND l.date_liv < @fin"
                    + (condition == "" ? "" : " AND " + condition);
                Parametre(cmd, "@debut", Ancienne.Date);
                Parametre(cmd, "@fin", Ancienne.Date.AddDays(1));
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read()) lignes.Add(Convert.ToString(r.GetValue(0)));
                }
            }
            if (lignes.Count == 0) return 0;

            Instructions instructions = new Instructions();
            foreach (string no in lignes)
            {
                instructions.Add(new InstructionUpdate("ligcde", new Field("date_liv", Nouvelle.Date), no));
            }
            Contexte.SendToReplicateur(instructions);
            return lignes.Count;
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
