using System;
using TemplateObjet;

namespace piu_Transferts
{
    /// <summary>
    /// Options de la mise à jour d'un transfert.
    /// </summary>
    [Flags]
    public enum OptionsMiseAJour
    {
        None = 0,
        /// <summary>Le reste non transféré faute de stock reste demandé (sinon il est annulé).</summary>
        ConserverLesReliquats = 1,
        /// <summary>Le reste devient une commande au premier fournisseur (par priorité) de sa marque.</summary>
        GenererLesCommandesInternes = 2
    }

    /// <summary>
    /// Arguments du traitement serveur "TRAITMENT MAJTransfert &lt;xml&gt;" : le transfert, les lignes
    /// choisies (numéros, magasins, plage de codes), les options et l'ordre des fournisseurs.
    /// </summary>
    [Serializable]
    public class MiseAJourArgs : SerializableXml<MiseAJourArgs>
    {
        public string NoEntTra = "";
        public string NoMagasinE = "";
        public string NoMagasinR = "";
        public string CodeLigTraDebut = "";
        public string CodeLigTraFin = "";
        public string[] NoLigTras = new string[0];
        public OptionsMiseAJour Options = OptionsMiseAJour.None;
        public string[] PrioriteFournisseurs = new string[0];
        public DateTime DateLivraison = DateTime.Today;

        public MiseAJourArgs()
        {
        }

        public MiseAJourArgs(OptionsMiseAJour Options)
        {
            this.Options = Options;
        }
    }
}
