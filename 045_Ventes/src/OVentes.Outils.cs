using System;
using System.Collections.Generic;
using RepGestionSQL;
using LienSGBDM;
using RepClient;
using RepGestionBase.Replication;

namespace Ventes
{
    public partial class OVentes
    {
        /// <summary>
        /// Envoie au réplicateur la ligne de journal d'un débit (LogAt) ; une réponse autre que 250
        /// lève une RepException.
        /// </summary>
        private void _log(Instruction Log)
        {
            RepMessage reponse = SGBDM.SendToReplicateur(null, Log, InfoVente.No_Magasin);
            if (reponse.AnswerCode != RepAnswerStatus.Succeed)
                throw new RepGestionBase.RepException(reponse);
        }

        /// <summary>
        /// Lit toutes les lignes d'une requête (Sql formaté avec Args) en tableaux de textes.
        /// </summary>
        private static string[][] _CreateArray(DesignProgress.Traitment Source, string Sql, params object[] Args)
        {
            List<string[]> lignes = new List<string[]>();
            SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, Args.Length == 0 ? Sql : string.Format(Sql, Args));
            reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                {
                    string[] ligne = new string[Result.DataReader.FieldCount];
                    for (int i = 0; i < ligne.Length; i++)
                        ligne[i] = Result.DataReader.IsDBNull(i) ? "" : Convert.ToString(Result.DataReader.GetValue(i));
                    lignes.Add(ligne);
                }
            };
            reader.Execute(Source);
            return lignes.ToArray();
        }

        /// <summary>La première colonne de chaque ligne de la requête.</summary>
        private static List<string> _CreateStringList(DesignProgress.Traitment Source, string Sql)
        {
            List<string> liste = new List<string>();
            foreach (string[] ligne in _CreateArray(Source, Sql))
                liste.Add(ligne[0]);
            return liste;
        }
        }

    /// <summary>
    /// Numéros des messages d'aide de la saisie des règlements (VCtrlHotSpot / UEG_Exception) :
    /// leurs textes ne sont pas dans le dépôt, le numéro s'affiche.
    /// </summary>
    internal static class IndexMessage
    {
        public const int ReglementInvalidePourCarteFidelite = 150995201;
        public const int AucuneMonnaie = 150995202;
        public const int CtrlVersementPartiel = 150995203;
        public const int CtrlRemboursementCarte = 150995204;
    }

    /// <summary>
    /// Natures de règlement lues dans le comportement du règlement (impression des chèques de
    /// remboursement) : le remboursement est un règlement négatif, non rendu s'il est non modifiable.
    /// </summary>
    internal static class NatureReglement
    {
        public const RepCommon.ComportementReglement Remboursement = RepCommon.ComportementReglement.Negatif;
        public const RepCommon.ComportementReglement NonRendu = RepCommon.ComportementReglement.NonModifiable;
    }

    /// <summary>
    /// Options de règlement qui appellent une édition : règlement par carte gérée (tableau de cartes)
    /// et remise différée (crédit différé).
    /// </summary>
    internal static class TypeDeport
    {
        public const RepCommon.ComportementReglement TableauCarte = RepCommon.ComportementReglement.GestionCarte;
        public const RepCommon.ComportementReglement AppelRemiseDifferee = RepCommon.ComportementReglement.Créditdiferré;
    }
}
