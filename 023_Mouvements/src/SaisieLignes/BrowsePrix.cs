using System;
using AvTextBox;
using Listes;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Grille des prix avancés de la saisie des commandes et réceptions : une ligne par magasin et
    /// modèle (ou taille pour un modèle à prix par taille) avec la quantité gratuite, le prix catalogue
    /// (PCF), le prix de revient (PA), le prix de vente (PV), les coefficients brut et net et le dernier
    /// PA ; les mêmes prix dans la seconde monnaie du magasin. Les prix sont gardés { valeur, symbole }.
    /// Saisies : 1 prix d'achat, 2 coefficient, 3 prix de vente, 4 quantité.
    /// </summary>
    class BrowsePrix : ListeAvecBouton
    {
        private readonly AvRControlMonetaire _AvRControlMonetairePa = new AvRControlMonetaire();
        private readonly AvRControlMonetaire _AvRControlMonetairePv = new AvRControlMonetaire();
        private readonly AvRControlQte _AvRControlQte = new AvRControlQte();

        public readonly BColumnHeader PrixMagasin = new BColumnHeader();
        public readonly BColumnHeader PrixNiveau = new BColumnHeader();
        public readonly BColumnHeader PrixTaille = new BColumnHeader();
        public readonly BColumnHeader PrixQteGratuit = new BColumnHeader();
        public readonly BColumnHeader PrixPCF = new BColumnHeader();
        public readonly BColumnHeader PrixMultBrut = new BColumnHeader();
        public readonly BColumnHeader PrixPA = new BColumnHeader();
        public readonly BColumnHeader PrixMultNet = new BColumnHeader();
        public readonly BColumnHeader PrixPV = new BColumnHeader();
        public readonly BColumnHeader PrixDerPA = new BColumnHeader();
        public readonly BColumnHeader PrixPCF2 = new BColumnHeader();
        public readonly BColumnHeader PrixMultBrut2 = new BColumnHeader();
        public readonly BColumnHeader PrixPA2 = new BColumnHeader();
        public readonly BColumnHeader PrixMultNet2 = new BColumnHeader();
        public readonly BColumnHeader PrixPV2 = new BColumnHeader();

        public BrowsePrix()
        {
            Colonne(PrixMagasin, "Magasin", 0, false);
            Browse.AutoFormat.ForceFormat(PrixMagasin, Browse.FormatHeaderType.Magasins, new string[] { "" });
            PrixMagasin.procStyle = ProcedureFormatage.PMagasin;
            Colonne(PrixNiveau, "Critères", 0, false);
            Browse.AutoFormat.ForceFormat(PrixNiveau, Browse.FormatHeaderType.Niveau, new string[] { "", "", "", "" });
            Colonne(PrixTaille, "Taille", 0, false);
            PrixTaille.procStyle = ProcedureFormatage.PTaille;
            Colonne(PrixQteGratuit, "Qté gratuite", 4, true);
            PrixQteGratuit.procStyle = ProcedureFormatage.PSaisieMetrique;
            Prix(PrixPCF, "PCF", _AfficherPa, 1);
            Coef(PrixMultBrut, "Coef. brut");
            Prix(PrixPA, "PA", _AfficherPa, 1);
            Coef(PrixMultNet, "Coef. net");
            Prix(PrixPV, "PV TTC", _AfficherPv, 3);
            Prix(PrixDerPA, "Dernier PA", _AfficherPa, 0);
            PrixDerPA.ColonneEdit = false;
            PrixDerPA.Cacher();
            Prix(PrixPCF2, "PCF (2)", _AfficherPa, 1);
            Coef(PrixMultBrut2, "Coef. brut (2)");
            Prix(PrixPA2, "PA (2)", _AfficherPa, 1);
            Coef(PrixMultNet2, "Coef. net (2)");
            Prix(PrixPV2, "PV TTC (2)", _AfficherPv, 3);
            Columns.AddRange(new[] { PrixMagasin, PrixNiveau, PrixTaille, PrixQteGratuit, PrixPCF, PrixMultBrut, PrixPA, PrixMultNet, PrixPV, PrixDerPA,
                PrixPCF2, PrixMultBrut2, PrixPA2, PrixMultNet2, PrixPV2 });

            ControlSaisies.Add(_AvRControlMonetairePa);
            ControlSaisies.Add(new AvRControlNumerique(2));
            ControlSaisies.Add(_AvRControlMonetairePv);
            ControlSaisies.Add(_AvRControlQte);
            SetPrixSecondMonnaie(false);
        }

        private static void Colonne(BColumnHeader Colonne, string Texte, int TypeSaisie, bool Edit)
        {
            Colonne.Text = Texte;
            Colonne.AutoTrie = false;
            Colonne.TypeSaisie = TypeSaisie;
            Colonne.ColonneEdit = Edit;
        }

        private static void Prix(BColumnHeader Col, string Texte, ProcedureFormatage.PTransform Format, int TypeSaisie)
        {
            Colonne(Col, Texte, TypeSaisie, TypeSaisie != 0);
            Browse.AutoFormat.ForceFormat(Col, Browse.FormatHeaderType.Monetaire_HT_Entete_PA, new string[] { "" });
            Col.procStyle = Format;
        }

        private static void Coef(BColumnHeader Col, string Texte)
        {
            Colonne(Col, Texte, 2, true);
            Browse.AutoFormat.ForceFormat(Col, Browse.FormatHeaderType.NUMBER, new string[] { "" });
        }

        private string _AfficherPa(IParamsValues UserParams, IDonneeTransform Donnee, object[] Valeur)
        {
            return ProcedureFormatage.PPrix(UserParams, Donnee, new object[] { _AvRControlMonetairePa.GetConvertion(Convert.ToDecimal(Valeur[0])), Valeur.Length > 1 ? Valeur[1] : "" });
        }

        private string _AfficherPv(IParamsValues UserParams, IDonneeTransform Donnee, object[] Valeur)
        {
            return ProcedureFormatage.PPrix(UserParams, Donnee, new object[] { _AvRControlMonetairePv.GetConvertion(Convert.ToDecimal(Valeur[0])), Valeur.Length > 1 ? Valeur[1] : "" });
        }

        /// <summary>
        /// Vrai quand aucun modèle n'a de prix par taille : la colonne des tailles est cachée.
        /// </summary>
        public void SetPrixUnitaire(bool PrixUnique)
        {
            if (PrixUnique)
                PrixTaille.Cacher();
            else
                PrixTaille.Montrer();
        }

        /// <summary>
        /// Montre ou cache les prix dans la seconde monnaie.
        /// </summary>
        public void SetPrixSecondMonnaie(bool Montrer)
        {
            foreach (BColumnHeader c in new[] { PrixPCF2, PrixMultBrut2, PrixPA2, PrixMultNet2, PrixPV2 })
            {
                if (Montrer)
                    c.Montrer();
                else
                    c.Cacher();
            }
        }

        /// <summary>
        /// Vrai quand le magasin de la ligne n'a pas de seconde monnaie : ses prix ne se saisissent pas.
        /// </summary>
        public void SetSaisieSecondMonnaie(bool Bloquer)
        {
            foreach (BColumnHeader c in new[] { PrixPCF2, PrixMultBrut2, PrixPA2, PrixMultNet2, PrixPV2 })
                c.ColonneEdit = !Bloquer;
        }

        /// <summary>
        /// La quantité brute et son texte dans le système métrique et la taille de la grille.
        /// </summary>
        public object[] GetQte(int Qte)
        {
            return new object[] { Qte, ConvertionMetrique.AfficheQte(_AvRControlQte.SystemeMetrique, _AvRControlQte.GetConvertionInverce(Qte), _AvRControlQte.Taille) };
        }

        /// <summary>
        /// Le prix de vente se convertit aussi selon TailleConvert.
        /// </summary>
        public SystemeMetrique SystemeMetrique
        {
            get { return _AvRControlQte.SystemeMetrique; }
            set
            {
                _AvRControlQte.SystemeMetrique = value;
                _AvRControlMonetairePa.SystemeMetrique = value;
                _AvRControlMonetairePv.SystemeMetrique = value;
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(value, TailleConvert) * TailleConvert;
            }
        }

        public int Taille
        {
            get { return _AvRControlQte.Taille; }
            set
            {
                _AvRControlQte.Taille = value;
                _AvRControlMonetairePa.Taille = value;
            }
        }

        public int TailleConvert
        {
            get { return _AvRControlQte.TailleConvert; }
            set
            {
                _AvRControlQte.TailleConvert = value;
                _AvRControlMonetairePa.TailleConvert = value;
                _AvRControlMonetairePv.TailleConvert = value;
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(SystemeMetrique, value) * value;
            }
        }
    }
}
