using System;
using Listes;
using RepCommon;

namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Grille d'informations de la saisie des commandes et réceptions : par magasin, les commandes,
    /// commandes clients, ventes et stocks du modèle, taille par taille (colonnes de tailles ajoutées
    /// par l'écran), en lecture seule, colorées par genre d'information.
    /// </summary>
    class BrowseInfo : ListeAvecBouton
    {
        private readonly BColumnHeader bInfoMagasin = new BColumnHeader();
        private readonly BColumnHeader bInfoNiveau = new BColumnHeader();
        private readonly BColumnHeader bInfoType = new BColumnHeader();
        private readonly AvRControlQte _AvRControlQte = new AvRControlQte();
        internal CouleurAnalyse _CouleurAnalyse = new CouleurAnalyse();

        public BrowseInfo()
        {
            bInfoMagasin.Text = "Magasin";
            Browse.AutoFormat.ForceFormat(bInfoMagasin, Browse.FormatHeaderType.Magasins, new string[] { "" });
            bInfoMagasin.procStyle = ProcedureFormatage.PMagasin;
            bInfoNiveau.Text = "Critères";
            Browse.AutoFormat.ForceFormat(bInfoNiveau, Browse.FormatHeaderType.Niveau, new string[] { "", "", "", "" });
            bInfoType.Text = "Information";
            bInfoType.AutoTrie = false;
            foreach (BColumnHeader c in new[] { bInfoMagasin, bInfoNiveau, bInfoType })
                c.ColonneEdit = false;
            Columns.AddRange(new[] { bInfoMagasin, bInfoNiveau, bInfoType });
            ActiveSelection = false;
            _CouleurAnalyse.InitList(this, 2, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 3);
        }

        /// <summary>
        /// La quantité brute et son texte dans le système métrique et la taille de la grille.
        /// </summary>
        public object[] GetQte(int Qte)
        {
            return new object[] { Qte, ConvertionMetrique.AfficheQte(_AvRControlQte.SystemeMetrique, _AvRControlQte.GetConvertionInverce(Qte), _AvRControlQte.Taille) };
        }

        public SystemeMetrique SystemeMetrique
        {
            get { return _AvRControlQte.SystemeMetrique; }
            set { _AvRControlQte.SystemeMetrique = value; }
        }

        public int Taille
        {
            get { return _AvRControlQte.Taille; }
            set { _AvRControlQte.Taille = value; }
        }

        public int TailleConvert
        {
            get { return _AvRControlQte.TailleConvert; }
            set { _AvRControlQte.TailleConvert = value; }
        }
    }
}
