using System;
using System.Collections.Generic;
using System.ComponentModel;
using DesignProgress;
using LienSGBDM;
using RepClient;
using RepGestionBase.Replication;

namespace CronDesigner.PreparationImpression
{
    /// <summary>
    /// Genre d'une impression préparée (prepaimpression.typeimpression).
    /// </summary>
    public enum TypeImpression
    {
        [Description("commandes")]
        Commandes = 0
    }

    /// <summary>
    /// Ce qui est fait d'une préparation (prepaimpressionlog.typeaction).
    /// </summary>
    public enum TypeAction
    {
        CreationPrepa = 0
    }

    /// <summary>
    /// Une impression préparée pour un magasin : son genre, son travail en XML, son libellé, ses
    /// nombres d'étiquettes et d'intercalaires, le format d'étiquette.
    /// </summary>
    public class ParamsImpression
    {
        public string no_prepaimpression = "";
        public TypeImpression typeImpression;
        public string XmlParams = "";
        public string libelle = "";
        public int nbpages;
        public int nbIntercalaires;
        public string no_mag = "";
        public string no_etiquette = "";

        public ParamsImpression(string no_prepaimpression, TypeImpression typeImpression, string XmlParams, string libelle, int nbpages, int nbIntercalaires, string no_mag, string no_etiquette)
        {
            this.no_prepaimpression = no_prepaimpression ?? "";
            this.typeImpression = typeImpression;
            this.XmlParams = XmlParams ?? "";
            this.libelle = libelle ?? "";
            this.nbpages = nbpages;
            this.nbIntercalaires = nbIntercalaires;
            this.no_mag = no_mag ?? "";
            this.no_etiquette = no_etiquette ?? "";
        }
    }

    /// <summary>
    /// Journal des préparations d'impression.
    /// </summary>
    public static class ManagePrepaImpression
    {
        /// <summary>
        /// Inscrit l'action de l'utilisateur courant sur chaque préparation (table prepaimpressionlog).
        /// </summary>
        public static void Log(Traitment Source, TypeAction Action, List<ParamsImpression> Prepas)
        {
            if (Prepas == null || Prepas.Count == 0)
                return;
            Instructions ins = new Instructions();
            string profil = SGBDM.Replicateur == null ? "" : SGBDM.Replicateur.CurrentUser.No_Profil;
            foreach (ParamsImpression p in Prepas)
            {
                ins.Add(new InstructionInsert("prepaimpressionlog",
                    new Field("dateaction", DateTime.Now),
                    new Field("typeaction", (int)Action),
                    new Field("no_profil", profil == "" ? null : profil),
                    new Field("no_magasin", p.no_mag == "" ? null : p.no_mag),
                    new Field("typeimpression", (int)p.typeImpression),
                    new Field("libelle", p.libelle),
                    new Field("nbpages", p.nbpages + p.nbIntercalaires)));
            }
            RepMessage m = SGBDM.SendToReplicateur(Source, ins);
            if (m.AnswerCode != RepAnswerStatus.Succeed)
                throw new RepGestionBase.RepException(m);
        }
    }
}
