using System;
using System.Collections.Generic;
using System.Linq;
using LoadResources;

namespace AvTextBox
{
    /// <summary>
    /// Choix d'un magasin dans la liste des magasins de la base, avec une case « tous les
    /// magasins » ; SetActivity restreint la liste aux magasins actifs.
    /// </summary>
    public class AvMagasin : AvListeTable
    {
        /// <summary>Rôle du contrôle dans l'écran (le magasin émetteur, récepteur ...).</summary>
        public enum TypeAvMagasin
        {
            Normal, Defaut, ChampSimple, Emetteur, Recepteur, Nouveau, Magasin, Mag, Ecriture, Actif, InitParametre
        }

        public AvMagasin() : this(TypeAvMagasin.Normal)
        {
        }

        public AvMagasin(TypeAvMagasin Type) : base("magasin", LoadPack.Translate("Tous les magasins"))
        {
            TMagasin = Type;
        }

        public TypeAvMagasin TMagasin { get; set; }

        /// <summary>Le magasin choisi (sa clé), à passer à un autre AvMagasin.</summary>
        public string SelectedMagasin
        {
            get { return Choix; }
            set { Choix = value; }
        }

        /// <summary>Choisit le magasin de clé NoMagasin ; Evenement : DataChanged est levé.</summary>
        public void SetNoMagasin(string NoMagasin, bool Evenement = true)
        {
            Choisir(NoMagasin, Evenement);
        }

        /// <summary>Ne propose que les magasins dont la clé est dans la liste.</summary>
        public void SetActivity(IEnumerable<string> NoMagasins)
        {
            Restreindre(NoMagasins);
        }

        /// <summary>Ne propose que les magasins de la liste de clés séparées par des virgules.</summary>
        public void SetActivity(string NoMagasins)
        {
            Restreindre((NoMagasins ?? "").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim('\'', ' ')));
        }

        /// <summary>Les magasins que le contrôle peut proposer (lus dans la base).</summary>
        public InfosReaders.InfosMagasins MagasinsDispo
        {
            get { return InfosReaders.InfosMagasin.CreateFromBase(null, LienSGBDM.SGBDM.ListeConnexions, ""); }
        }

        /// <summary>Propose (Actif) ou retire le magasin des magasins proposés.</summary>
        public void SetActivity(InfosReaders.InfosMagasin Magasin, bool Actif)
        {
            HashSet<string> actives = new HashSet<string>(ClesActives ?? Lignes.Select(l => l.Cle));
            if (Actif) actives.Add(Magasin.NoMagasin);
            else actives.Remove(Magasin.NoMagasin);
            Restreindre(actives);
        }

        /// <summary>Propose tous les magasins.</summary>
        public void SetAllMagasinActive()
        {
            Restreindre(null);
        }
    }
}
