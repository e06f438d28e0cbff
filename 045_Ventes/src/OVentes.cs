/*
 * Part of the sales controller that fills the sale window from the debit currently being edited
 * and keeps that window in step with user input. Before the article list is built, _Action records
 * each article's pending quantity change in _DicStock. The list-builder callbacks then fill each
 * row, hide lines whose quarantine state is Supprime, and add to TotalDetVte, TotalQte and
 * TotalReg, which the after-build handlers use for the totals row and the total string.
 * InformationHtml assembles the side information panel from InfoVente and _DebitEncours. Touch
 * keypads are read from the clavierstactile table in a background treatment and built on the
 * window once that treatment completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using GestionBase;
using GestionBase.ClassWrite;
using AvTextBox;
using Listes;
using RepCommon;
using TemplateObjet.API;
using VegaControl;
using logger;
using static logger.ULog;


namespace Ventes
{
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        /// <summary>
        /// Column index in a detail-list row that holds the remaining stock computed in
        /// _ConstructionDetvte.
        /// </summary>
        private const int PosStock = 7;
        /// <summary>
        /// Mask of the payment type (bits 19 to 26) in ComportementReglement.
        /// </summary>
        private const RepCommon.ComportementReglement _CP = RepCommon.ComportementReglement.CompteID;
        /// <summary>
        /// Format placeholders: {0} is a bit mask, {1} and {2} are values, {3} is the sale header
        /// number. The query takes the highest n_debit with the {0} bits cleared among lines whose
        /// masked bits equal {2}. If that maximum plus {2} is null, for example when no line
        /// matches, the result is {1}; otherwise it is that maximum plus {1}.
        /// </summary>
        public const string CalculMaxDebit = "SELECT CASE WHEN max(l.n_debit & ~{0}) + {2} is null THEN {1} ELSE max(l.n_debit & ~{0})+ {1} END FROM ligvte AS l WHERE (l.n_debit & {0} = {2}) AND l.no_entvte = {3}";

        System.Windows.Forms.Form _Owner;
        /// <summary>
        /// Sale window that nearly every method here reads from or writes to; InformationHtml and
        /// LecturePhoto check it or its Diaporama for null, while the list callbacks use it
        /// directly.
        /// </summary>
        IVentes _FenetreVente;
        VegaControl.VMenuItem _SuppListReglement;
        VegaControl.VMenuItem _SuppListDetvte;
        VegaControl.VMenuItem _ModificationOptionCarte;
        VegaControl.VMenuItem _ModificationDefectueux;

        VegaControl.VMenuItem _SuppClient1;
        VegaControl.VMenuItem _SuppClient2;

        #region Méthodes de Format de la chaine info
        /// <summary>
        /// Formatage de l'ensemble des informations associées aux d'articles.
        /// </summary>
        /// <param name="DetVte">Ligne de détail à décrire</param>
        /// <returns>Retourne une chaine formatée</returns>
        private string _FormatDescriptif(TDetVte DetVte)
        {
            // Asks for the bracketed barcode prefix by default.
            return _FormatDescriptif(DetVte, true);
        }

        private string _FormatDescriptif(TDetVte DetVte, bool Type)
        {
            // A null code or the "%nil%" marker means the line is a sub-family line and not an
            // article, so the text comes from the sub-family code and label in the else branch.
            if (DetVte.Code != null && DetVte.Code.Trim() != "%nil%")
            {
                // A code whose model criteria cannot be read falls through to the "Article
                // inexistant" text, which still shows the formatted barcode.
                if (DetVte.Critmod.ReadOk())
                {
                    List<string> stringsFormater = new List<string>();
                    if (Type)
                        stringsFormater.Add(string.Format("[{0}]", FormatString.FormatageCodeBarre(DetVte.Code)));
                    // Each TypeAffichageVte flag set in the sale options adds one piece, in a
                    // fixed order: barcode, model code, generic label, hierarchy levels 1 to 4,
                    // model label, size. For example, with only CodeModele and CodeTaille set, the
                    // pieces are the barcode, the upper-cased model code and the size in
                    // parentheses.
                    if (((TypeAffichageVte)quaveZa.ParamVente.OptionVente.TypeAffichageVte & TypeAffichageVte.CodeModele) != 0)
                    {
                        stringsFormater.Add(DetVte.Critmod.Modele.Code_Modele.ToUpper());
                    }
                    if (((TypeAffichageVte)quaveZa.ParamVente.OptionVente.TypeAffichageVte & TypeAffichageVte.LibelleGenerique) != 0)
                    {
                        stringsFormater.Add(FormatString.Style(DetVte.Critmod.Modele.Libelle));
                    }
                    if (((TypeAffichageVte)quaveZa.ParamVente.OptionVente.TypeAffichageVte & TypeAffichageVte.Hierarchie) != 0)
                    {
                        stringsFormater.Add(FormatString.SansChaineVide(FormatString.Style(DetVte.Critmod.Niveau1.Libelle),
                            FormatString.Style(DetVte.Critmod.Niveau2.Libelle),
                            FormatString.Style(DetVte.Critmod.Niveau3.Libelle),
                            FormatString.Style(DetVte.Critmod.Niveau4.Libelle)));
                    }
                    if (((TypeAffichageVte)quaveZa.ParamVente.OptionVente.TypeAffichageVte & TypeAffichageVte.LibelleModele) != 0)
                    {
                        stringsFormater.Add(FormatString.Style(DetVte.Critmod.Libelle));
                    }
                    if (((TypeAffichageVte)quaveZa.ParamVente.OptionVente.TypeAffichageVte & TypeAffichageVte.CodeTaille) != 0)
                    {
                        stringsFormater.Add(string.Format("({0})", ((DetVte.Article.LibTaille)).Libelle.ToUpper())); 
                    }
                    // The pieces are joined by FormatString.SansChaineVide.
                    return FormatString.SansChaineVide(stringsFormater);
                }
                    return LoadResources.LoadPack.StringFormat("[{0}] Article inexistant", FormatString.FormatageCodeBarre( DetVte.Code));
            }
            else
                return ProcedureFormatage.PSousFamille(Parametre.CurrentUser.Params, null, DetVte.Sous_Famille.Code_Rfs, DetVte.Sous_Famille.Libelle);
        }
        /// <summary>
        /// Met à jours la petite fenêtre des informations complèmentaire
        /// </summary>
        internal void InformationHtml()
        {
            // With no window attached there is nothing to refresh, and the HTML is not built.
            if (_FenetreVente != null)
            {
                HtmlFormat.MiniHtmlWriter htmlWriter = new HtmlFormat.MiniHtmlWriter();
                htmlWriter.Titre = "Information";
                //ajout des box d'informations
                if (_DebitEncours != null && (!_DebitEncours.IsCreateInstruction() || EnModif))
                {
                    htmlWriter.Body.AddRange(_HTMLCodeDebit.Generation(Convert.ToInt64(_DebitEncours.N_Debit), _DebitEncours.DebitEnAttente));
                }
                if (InfoVente.Vendeur != null && InfoVente.Vendeur.ReadOk())
                {
                    htmlWriter.Body.AddRange(_HTMLVendeur.Generation(InfoVente.Vendeur));
                }
                // The alert block is always generated, even with no card, accounts or debit, and
                // its CSS is registered before its body is added.
                _HTMLAlerte.AddCSS(htmlWriter.CSS);
                htmlWriter.Body.AddRange(_HTMLAlerte.Generation(InfoVente.Carte, InfoVente.OComptes, InfoVente, _DebitEncours, _TotalDetVte));
                if (InfoVente.OBons != null && InfoVente.OBons.Count > 0)
                {
                    _HTMLBons.AddCSS(htmlWriter.CSS);
                    htmlWriter.Body.AddRange(_HTMLBons.Generation(InfoVente.OBons, InfoVente));
                }
                // Invoicing is enabled only when a readable member is attached; otherwise it is
                // turned off again, so the flag follows the current member on each refresh.
                if (InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                {
                    _FenetreVente.CanFacture = true;
                    htmlWriter.Body.AddRange(_HTMLClient.Generation(InfoVente.Membre));
                }
                else
                    _FenetreVente.CanFacture = false;

                if (InfoVente.Carte != null && InfoVente.Carte.ReadOk())
                {
                    _HTMLCarte.AddCSS(htmlWriter.CSS);
                    // The client CSS is registered here as well, because the card block is added
                    // without the client block when there is no member.
                    _HTMLClient.AddCSS(htmlWriter.CSS);
                    htmlWriter.Body.AddRange(_HTMLCarte.Generation(InfoVente.Carte, InfoVente, _DebitEncours));
                }
                if (InfoVente.OComptes != null && InfoVente.OComptes.Count > 0)
                {
                    _HTMLReglement.AddCSS(htmlWriter.CSS);
                    htmlWriter.Body.AddRange(_HTMLReglement.Generation(InfoVente.OComptes, InfoVente));
                }


                string sHtml = htmlWriter.GenerationHtml();
                // The finished HTML replaces the whole panel content on each call.
                _FenetreVente.InfoHtml = sHtml;
            }
        }
        #endregion

        #region Méthodes Privées



        public string StringTotal()
        {
            // The decimal count comes from the user's parameters. For example, with TailleDecimal
            // 2 the format becomes "{0:n2} {1}", so a total of 1234.5 shows as 1,234.50 followed
            // by the currency symbol, with separators taken from the current culture.
            return string.Format("{0:n" + Parametre.CurrentUser.Params.Comportement.TailleDecimal + "} {1}", TotalDebit, InfoVente.SymboleMonetaire);
        }

        #region Détail des lignes des articles


        /// <summary>
        /// Permet de savoir qu'elles sont les lignes qui ont changées afin d'en stocker les stocks lignes
        /// </summary>
        /// <param name="ClassWrites"></param>
        private void _Action(GestionBase.ClassWrite.TClassWrites ClassWrites)
        {
            // Cleared first so that deltas from an earlier pass are not added again.
            _DicStock.Clear();
            foreach (GestionBase.ClassWrite.TClassWrite _ItemClassWrite in ClassWrites)
            {
                TDetVte DetVte = _ItemClassWrite as TDetVte;
                // Only readable articles whose line is not in the ReadWrite state count; ReadWrite
                // lines are treated as matching the stored stock. Several lines of the same
                // article add up. For example, one line going from 1 to 3 and another new line of
                // 2 give a delta of 4.
                if (DetVte.Article.ReadOk() && DetVte.MAJ != RepCommon.OpMaj.ReadWrite)
                {
                    if (_DicStock.ContainsKey(DetVte.Article.No_Interne))
                        _DicStock[DetVte.Article.No_Interne] += DetVte.QT_Vte - DetVte.QteSauv;
                    else
                    {
                        _DicStock.Add(DetVte.Article.No_Interne, DetVte.QT_Vte - DetVte.QteSauv);
                    }
                }
            }
        }

        private void _ControleLigneDetvte(GestionBase.ClassWrite.TClassWrites ClassWrites, GestionBase.ClassWrite.TClassWrite ClassWrite, ref bool AfficherLigne)
        {
            GestionBase.ClassWrite.TDetVte DetVte = ClassWrite as GestionBase.ClassWrite.TDetVte;
            // Lines marked as deleted stay in the collection but are not shown.
            if (DetVte.Quarantaine == RepCommon.TypeQuarantaine.Supprime) { AfficherLigne = false; return; }
        }

        private void _ConstructionDetvte(GestionBase.ClassWrite.TClassWrites ClassWrites, GestionBase.ClassWrite.TClassWrite ClassWrite, Listes.BListViewItem Ligne)
        {
            GestionBase.ClassWrite.TDetVte _DetVtes = ClassWrite as GestionBase.ClassWrite.TDetVte;
            decimal CoursMonnaie = 0;
            // The converted price stays 0 when no secondary currency is set.
            if (InfoVente.SDMonnaie != null)
            {
                CoursMonnaie = InfoVente.SDMonnaie.ToConvert(_DetVtes.PVT, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
            }
            Ligne.data[0].donnee = new object[] { _DetVtes.Vendeur.Code_Vendeur, _DetVtes.Vendeur.Nom, _DetVtes.Vendeur.Prenom, _DetVtes.Vendeur.No_Interne };
            Ligne.data[1].donnee = _FormatDescriptif(_DetVtes);
            SystemeMetrique Metrique = default(SystemeMetrique);
            // Without readable model criteria the quantity is shown with the default unit and a
            // sale size of 1.
            int Taille = 1;
            if (_DetVtes.Critmod.ReadOk())
            {
                Metrique = _DetVtes.Critmod.Modele.Unite;
                Taille = _DetVtes.Critmod.Modele.TailleEnVente;
            }
            
            // The raw quantity is kept next to its display text, so the column can show the metric
            // form while keeping the number.
            Ligne.data[2].donnee = new object[]{ _DetVtes.QT_Vte, RepCommon.ConvertionMetrique.AfficheQte(Metrique, _DetVtes.QT_Vte, Taille) };            
            Ligne.data[3].donnee = _DetVtes.PV;
            Ligne.data[4].donnee = _DetVtes.P100Solde;
            Ligne.data[5].donnee = _DetVtes.PVT;
            Ligne.data[6].donnee = _DetVtes.PVHS;
            
            int stockrestant = 0;
            // The pending delta from _Action is taken off the stored stock. For example, a stored
            // stock of 10 with a delta of 2 shows 8; an article with no delta shows its stored
            // stock as is.
            if (_DicStock.ContainsKey(_DetVtes.Article.No_Interne))
            {
                // On calcul le nouveau stock
                stockrestant = _DetVtes.Article.Stock - _DicStock[_DetVtes.Article.No_Interne];
            }
            else
            {
                // Le stock en base est le bon
                stockrestant = _DetVtes.Article.Stock;
            }
            Ligne.data[PosStock].donnee = stockrestant;
            // A status icon appears only when the line total is below quantity times unit price in
            // absolute value, meaning some reduction applied. For example, 2 × 10 = 20 against a
            // total of 18 shows the line's status; 20 against 20 shows none.
            if (Math.Abs(_DetVtes.QT_Vte * _DetVtes.PV) > Math.Abs(_DetVtes.PVT))
                Ligne.data[8].donnee = new object[] { _DetVtes.Statut };
            else
                Ligne.data[8].donnee = new object[] { RepCommon.StatutVte.Aucun };
            if (_DetVtes.Defectueux)
                Ligne.data[9].donnee = new object[] { RepCommon.CarteDefaut.Defaut };
            else
                Ligne.data[9].donnee = new object[] { RepCommon.CarteDefaut.Aucun };
            Ligne.data[10].donnee = _DetVtes.PVTTC_Theo;
            Ligne.data[11].donnee = CoursMonnaie;
            // These totals grow with each row built; ListDetvte_ApresConstructionListe and
            // StringTotal read them after the build.
            TotalDetVte += _DetVtes.PVT;
            TotalQte += _DetVtes.QT_Vte;
            // The description cell uses the _bOk style for lines in the ReadWrite state and _bErr
            // for any other state.
            if (_DetVtes.MAJ == RepCommon.OpMaj.ReadWrite)
                Ligne.data[1].Apparence = _FenetreVente.ListDetvte.StyleCase.IndexOf(_bOk);
            else
                Ligne.data[1].Apparence = _FenetreVente.ListDetvte.StyleCase.IndexOf(_bErr);

        }

        private void ListDetvte_ApresConstructionListe(object sender, EventBrowseArgs e)
        {

            decimal PVTHS = _FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVTHS.Index].Decimal;
            decimal PVT = _FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVT.Index].Decimal;
            // The overall discount is 1 − PVT / PVTHS; for example, 90 against 100 gives 0.1. A
            // zero PVTHS gives 0 and avoids a division by zero.
            if (PVTHS != 0) _FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.RemSolde.Index].donnee = 1 - (PVT / PVTHS);
            else _FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.RemSolde.Index].donnee = 0M;

            _FenetreVente.TotalDebit = StringTotal();
            // Clears the modified-detail flag once the list and totals reflect the lines.
            _ModifDetail = false;

            _FenetreVente.ListDetvte.donneeTotal.data[2].donnee = new object[] { TotalQte, TotalQte.ToString() };
            // Focus goes back to the search box only when a build asked for it, and the request is
            // cleared so that later rebuilds leave focus alone.
            if (_FocusGeneDetail)
                _FenetreVente.ControlRecherche.Focus();
            _FocusGeneDetail = false;
        }
        #endregion
        #region Modes de réglements des articles


        private void _ControleLigneModreg(GestionBase.ClassWrite.TClassWrites ClassWrites, GestionBase.ClassWrite.TClassWrite ClassWrite, ref bool AfficherLigne)
        {
            GestionBase.ClassWrite.TModReg ModReg = ClassWrite as GestionBase.ClassWrite.TModReg;
            if (ModReg.Quarantaine == RepCommon.TypeQuarantaine.Supprime) { AfficherLigne = false; return; }
        }

        private void _ConstructionModreg(GestionBase.ClassWrite.TClassWrites LigneReglement, GestionBase.ClassWrite.TClassWrite ClassWrite, Listes.BListViewItem Ligne)
        {
            GestionBase.ClassWrite.TModReg _ModRegs = ClassWrite as GestionBase.ClassWrite.TModReg;

            // The shared row builder receives the detail total reached so far, which the
            // percentage branch needs.
            _ConstLigneReglement(LigneReglement, ClassWrite, Ligne, InfoVente.SDMonnaie, _DebitEncours, TotalDetVte);

            TotalReg += _ModRegs.Rg;
        }

        private void _ConstLigneReglement(GestionBase.ClassWrite.TClassWrites ClassWrites, GestionBase.ClassWrite.TClassWrite ClassWrite, Listes.BListViewItem Ligne, GestionBase.ClassWrite.LMonnaies SDMonnaie, GestionBase.ClassWrite.TLigVte DebitEncours, decimal TotalDetVte)
        {
            GestionBase.ClassWrite.TModReg ModReg = ClassWrite as GestionBase.ClassWrite.TModReg;
            RepCommon.ComportementReglement _ComportementReglement = ModReg.Reglement.ComportementReglement;
            // The payment label is a format string whose placeholder takes the secondary currency
            // name, or the translated "Inconnue" when no readable currency is set.
            if (SDMonnaie != null && SDMonnaie.ReadOk())
            {
                Ligne.data[0].donnee = ModReg.Reglement.Type_Reg.ToUpper() + "-" + FormatString.Style(string.Format(ModReg.Reglement.Libelle, SDMonnaie.Nom));
            }
            else
            {
                Ligne.data[0].donnee = ModReg.Reglement.Type_Reg.ToUpper() + "-" + FormatString.Style(string.Format(ModReg.Reglement.Libelle, LoadResources.LoadPack.Translate("Inconnue")));
            }
            // Branches are tested in order and the first match fills the detail column: foreign
            // amount, due date, debit label, return voucher code, card barcode, discount
            // percentage, or an empty text. A behaviour with several of these flags therefore
            // takes the earliest one.
            if ((_ComportementReglement & (RepCommon.ComportementReglement.ChequeEnEscomptes | RepCommon.ComportementReglement.BilletEnDevises)) != 0)
            {
                Ligne.data[1].donnee = new object[] { ModReg.ValeurDevise, _ComportementReglement };
            }
            else if ((_ComportementReglement & RepCommon.ComportementReglement.Echeance) != 0)
            {
                Ligne.data[1].donnee = new object[] { ModReg.Date_Dif, _ComportementReglement };
            }
            else if ((_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCode)
            {
                // Here the label comes from the debit passed in and not from the payment line.
                Ligne.data[1].donnee = new object[] { DebitEncours.Libelle, ModReg.Reglement.ComportementReglement };
            }
            else if ((_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeBE || (_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeBN || (_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeAV || (_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeCheq || (_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeEsp)
            {
                // A payment type that expects a voucher but has none readable yet shows an empty
                // code, which keeps the cell filled.
                if (ModReg.BonRetour.ReadOk())
                {
                    Ligne.data[1].donnee = new object[] { ModReg.BonRetour.Code.Code, _ComportementReglement };
                }
                else
                {
                    Ligne.data[1].donnee = new object[] { "", _ComportementReglement };
                }
            }
            else if ((_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodeGZ || (_ComportementReglement & _CP) == RepCommon.ComportementReglement.OuiCodePC)
            {
                Ligne.data[1].donnee = new object[] { ModReg.CP_Carte.CodeBarre.Code, _ComportementReglement };
            }
            else if ((_ComportementReglement & RepCommon.ComportementReglement.AvoirPourcent) == RepCommon.ComportementReglement.AvoirPourcent && (_ComportementReglement & RepCommon.ComportementReglement.AvoirValeur) != RepCommon.ComportementReglement.AvoirValeur)
            {
                _CalculP100Remise(Ligne, ModReg, TotalDetVte);
            }
            else
            {
                Ligne.data[1].donnee = new object[] { "", _ComportementReglement };
            }
            // The payment amount column is filled for every branch.
            Ligne.data[2].donnee = ModReg.Rg;

        }

        private void _CalculP100Remise(Listes.BListViewItem Ligne, GestionBase.ClassWrite.TModReg ModReg, decimal TotalDetVte)
        {
            // The percentage is the absolute ratio of payment to detail total; for example, a
            // payment of −15 on a total of 150 shows 0.1. A zero total shows 0.
            if (TotalDetVte != 0)
            {
                Ligne.data[1].donnee = new object[] { Math.Abs(ModReg.Rg / TotalDetVte), ModReg.Reglement.ComportementReglement };
            }
            else
            {
                Ligne.data[1].donnee = new object[] { 0d, ModReg.Reglement.ComportementReglement };
            }
        }

        private void ListReglement_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            _FenetreVente.TotalDebit = StringTotal();
        }
        #endregion
        #endregion

        #region Méthodes Publiques
        /// <summary>
        /// ouverture de la forme avec le débit passé en paramètres.
        /// </summary>
        /// <param name="LigVte">débit à ouvrir</param>
        public void AfficheDebit(GestionBase.ClassWrite.TLigVte LigVte)
        {

            //
            // gestion de la detaxe
            //
            GestionBase.ClassWrite.TModReg modreg;
            // The detax amounts are recalculated on _DebitEncours, not on the LigVte argument. The
            // line with DetaxePasAutorisee gets the positive amount and the Detaxable line gets it
            // negated.
            modreg = this._DebitEncours.ModRegs.RechercherReg(RepCommon.ComportementReglement.OuiCodeDetaxe, RepCommon.ComportementReglement.DetaxePasAutorisee);

            if (modreg != null)
            {
                // When DetaxeFlottant is on, an amount already entered is kept and only a zero
                // amount is recomputed. Clearing the quarantine makes the line visible again in
                // the payment list.
                if (!quaveZa.ParamVente.OptionVente.DetaxeFlottant || modreg.Rg == 0)
                {
                    modreg.Rg = _CalCulDetaxe();
                    modreg.Quarantaine = RepCommon.TypeQuarantaine.Aucun;
                }
            }

            modreg = this._DebitEncours.ModRegs.RechercherReg(RepCommon.ComportementReglement.OuiCodeDetaxe, RepCommon.ComportementReglement.Detaxable);
            if (modreg != null)
            {
                if (!quaveZa.ParamVente.OptionVente.DetaxeFlottant || modreg.Rg == 0)
                {
                    modreg.Rg = -_CalCulDetaxe();
                    modreg.Quarantaine = RepCommon.TypeQuarantaine.Aucun;
                }
            }
            _FenetreVente.ControlCaissier.FixeValeur(LigVte.No_Vendeur, ProcedureFormatage.NomVendeur(Parametre.CurrentUser.Params, null, LigVte.Vendeur.Code_Vendeur.ToString(), LigVte.Vendeur.Nom, LigVte.Vendeur.Prenom));
            // Both lists are bound to the debit's collections before the card controls and the
            // info panel are refreshed. They are rebuilt synchronously, details first.
            _FenetreVente.ListDetvte.ClassWrites = LigVte.DetVtes;
            _FenetreVente.ListReglement.ClassWrites = LigVte.ModRegs;

            _ListeControleCarte();
            InformationHtml();
            _FenetreVente.Note = LigVte.Libelle;
            _FenetreVente.ListDetvte.GeneListeNonThread();
            _FenetreVente.ListReglement.GeneListeNonThread();
        }

        /// <summary>
        /// Méthode permettant d'afficher le photo
        /// </summary>
        public void LecturePhoto()
        {
            // Nothing happens when photos are turned off in the window.
            if (_FenetreVente.Photo)
            {
                if (_FenetreVente.ListDetvte.SelectValide())
                {
                    GestionBase.ClassWrite.TDetVte DetVte = (GestionBase.ClassWrite.TDetVte)_FenetreVente.ListDetvte.ChampDeReference;
                    // A photo number that is null, empty or "%nil%" resets the slideshow to 0, and
                    // so does having no valid selected line.
                    if (DetVte.Critmod != null && DetVte.Critmod.ReadOk() && DetVte.Critmod.No_SequencePhoto != null
                        && DetVte.Critmod.No_SequencePhoto != "" 
                        && DetVte.Critmod.No_SequencePhoto != "%nil%")
                    {
                        try
                        {
                            // A sequence that does not convert to a long throws and is caught,
                            // which also resets the slideshow to 0. The same photo as the one
                            // shown is left unchanged.
                            long photo = Convert.ToInt64(DetVte.Critmod.No_SequencePhoto);
                            if (_FenetreVente.Diaporama != null && photo != _FenetreVente.Diaporama.NoDiaporama)
                            {
                                _FenetreVente.Diaporama.NoDiaporama = photo;
                            }
                            else  if (_FenetreVente.Diaporama != null && photo != _FenetreVente.Diaporama.NoDiaporama)
                            {
                                _FenetreVente.Diaporama.NoDiaporama = 0;
                            }
                        }
                        catch { if (_FenetreVente.Diaporama != null) _FenetreVente.Diaporama.NoDiaporama = 0; }
                    }
                    else if (_FenetreVente.Diaporama != null)
                        _FenetreVente.Diaporama.NoDiaporama = 0;
                }
                else if (_FenetreVente.Diaporama != null)
                    _FenetreVente.Diaporama.NoDiaporama = 0;
            }
        }

        /// <summary>
        /// Méthode Permet d'ouvrir le clavier tactile
        /// </summary>
        public void OpenClavierTactile()
        {
            try
            {
                // The keypad process is created once and kept. Later calls start it again only
                // after it has exited, so repeated calls do not open several keypads.
                if (_ProcessClaviers == null)
                {
                    _ProcessClaviers = new Process();
                    ProcessStartInfo processInfo = new ProcessStartInfo();
                    processInfo.FileName = "osk.exe";
                    // osk.exe is the Windows on-screen keyboard.
                    processInfo.WorkingDirectory = "%HOMEDRIVE%%HOMEPATH%";
                    _ProcessClaviers.StartInfo = processInfo;
                    _ProcessClaviers.Start();
                }
                else
                {
                    if (_ProcessClaviers.HasExited)
                    {
                        _ProcessClaviers.Start();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure to launch the keypad is logged as a warning and does not stop the
                // sale.
                AppLog.Warning(new UEG_Exception(e, 16777264));
            }
        }

        /// <summary>
        /// Double les apostrophes d'une valeur insérée dans une requête
        /// </summary>
        /// <param name="Valeur">valeur à insérer</param>
        /// <returns>valeur utilisable entre apostrophes</returns>
        private static string _EchapperSql(object Valeur)
        {
            // Each apostrophe is doubled so the value fits between quotes in a query; for example,
            // O'K becomes O''K. A null value converts to an empty string.
            return Convert.ToString(Valeur).Replace("'", "''");
        }

        /// <summary>
        /// Chargement des touches tactiles de la caisse
        /// </summary>
        /// <param name="Source">instance du traitement d'origine</param>
        private void Tactile(RepGestionSQL.SQLDirectReader Source)
        {
            // Each keypad is read only when its option is set. Otherwise its panel is collapsed
            // through BeginInvoke on the main window, and the split containers are not touched
            // from this call.
            if (quaveZa.ParamVente.OptionVente.TactileBas)
            {
                RepGestionSQL.SQLDirectReader OpeGlobal = new RepGestionSQL.SQLDirectReader(Source.SQLConnection,
                    string.Format("SELECT donnees FROM clavierstactile WHERE no_clavierstactile = '{0}'",
                    _EchapperSql(quaveZa.ParamVente.OptionVente.No_TactileBas)));
                OpeGlobal.DatasTraitment += (Reader, SqlDataResult) =>
                {
                    // Only the first row is used: CancelCheck is called after it. The XML it holds
                    // is turned into the key list and the keypad size that Tactile() builds later.
                    if (!SqlDataResult.DataReader.Read())
                        return;
                    Reader.CancelCheck();
                    GestionVte.Tactile.ToucheTactilesXML touches = TemplateObjet.SerializableXml<GestionVte.Tactile.ToucheTactilesXML>.LoadFromXML(SqlDataResult.DataReader.GetString(0));
                    _TactileDeBas = touches.GetToucheTactiles();
                    _TailleTactileDeBas = touches.Taille;

                };
                OpeGlobal.Execute(Source);
            }
            else
                AvForm.WindowsManager.Manager.MainWindow.BeginInvoke(new ThreadStart(_CacheBas));
            // The right keypad follows the same steps as the bottom one, with its own option and
            // identifier.
            if (quaveZa.ParamVente.OptionVente.TactileDroite)
            {
                RepGestionSQL.SQLDirectReader OpeGlobal = new RepGestionSQL.SQLDirectReader(Source.SQLConnection,
                    string.Format("SELECT donnees FROM clavierstactile WHERE no_clavierstactile = '{0}'",
                    _EchapperSql(quaveZa.ParamVente.OptionVente.No_TactileDroite)));
                OpeGlobal.DatasTraitment += (Reader,SqlDataResult) =>
                {
                    if (!SqlDataResult.DataReader.Read())
                        return;
                    Reader.CancelCheck();
                    GestionVte.Tactile.ToucheTactilesXML touches =TemplateObjet.SerializableXml<GestionVte.Tactile.ToucheTactilesXML>.LoadFromXML(SqlDataResult.DataReader.GetString(0));
                    _TactileDeDroite = touches.GetToucheTactiles();
                    _TailleTactileDeDroite = touches.Taille;

                };
                OpeGlobal.Execute(Source);
            }
            else
                AvForm.WindowsManager.Manager.MainWindow.BeginInvoke(new ThreadStart(_CacheDroite));
        }
        /// <summary>
        /// Méthode chargée de masquer le clavier tactile du bas
        /// </summary>
        private void _CacheBas()
        {
            if (_FenetreVente.SplitContainerBas != null)
                _FenetreVente.SplitContainerBas.Panel2Collapsed = true;
        }
        /// <summary>
        /// Méthide chargée de masquer le clavier tactile de droite
        /// </summary>
        private void _CacheDroite()
        {
            if (_FenetreVente.SplitContainerDroite != null)
                _FenetreVente.SplitContainerDroite.Panel2Collapsed = true;
        }
        /// <summary>
        /// Prise en compte du changement d'affectations des touches claviers
        /// </summary>
        /// <param name="sender">qui lance l'evenement</param>
        /// <param name="e">informations additionnelles</param>
        private void ParamVente_ChangementDeClavier(object sender, EventArgs e)
        {
            // Keypad data is read inside the treatment procedure, over the database connections
            // and with the treatment's context. The keypads are built in the completion callback,
            // so building always follows loading.
            DesignProgress.Traitment TotalBuilder = new DesignProgress.Traitment();
            TotalBuilder.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                RepGestionSQL.SQLDirectReader packSQL = new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                packSQL.ContextData = Source.ContextData;
                packSQL.RawTraitement += delegate(RepGestionSQL.SQLDirectReader Reader)
                {
                    Tactile(Reader);
                };
                packSQL.Execute(Source);
                Source.ContextReturnData = packSQL.ContextReturnData;
            };
            TotalBuilder.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // Runs even when the treatment reports an error; Tactile() then builds only the
                // keypads whose data was loaded.
                Tactile();
                _FenetreVente.ControlRecherche.Focus();
            };
            TotalBuilder.BeginExecute(_FenetreVente.GetForm());
        }
        /// <summary>
        /// Méthode chargée d'afficher les deux touchers tactiles.
        /// </summary>
        private void Tactile()
        {
            // A keypad is shown only when its container, its control and its loaded key data all
            // exist.
            if (_FenetreVente.SplitContainerDroite != null
                && _FenetreVente.TactileDroite != null
                && _TactileDeDroite != null)
            {
                _FenetreVente.TactileDroite.Build(_TactileDeDroite, _TailleTactileDeDroite, true);
                // The splitter is placed so the second panel is just as wide as the keypad. For
                // example, a width of 1000, a keypad of 300 and a splitter of 4 give a distance of
                // 695.
                _FenetreVente.SplitContainerDroite.SplitterDistance = _FenetreVente.SplitContainerDroite.Width - _FenetreVente.TactileDroite.Width - _FenetreVente.SplitContainerDroite.SplitterWidth - 1;
                _FenetreVente.SplitContainerDroite.Panel2Collapsed = false;
            }
            if (_FenetreVente.SplitContainerBas != null
                && _FenetreVente.TactileBas != null
                && _TactileDeBas != null)
            {
                _FenetreVente.TactileBas.Build(_TactileDeBas, _TailleTactileDeBas, false);
                // The bottom keypad is laid out the same way using heights.
                _FenetreVente.SplitContainerBas.SplitterDistance = _FenetreVente.SplitContainerBas.Height - _FenetreVente.TactileBas.Height - _FenetreVente.SplitContainerBas.SplitterWidth - 1;
                _FenetreVente.SplitContainerBas.Panel2Collapsed = false;
            }
        }
        #endregion
        #region Evenement Privés
        /// <summary>
        /// Prise en compte de la validation d'un code dans le controle de recherche
        /// </summary>
        /// <param name="sender">objet appellant</param>
        /// <param name="e">information additionnelle</param>
        private void ControlRecherche_PressTabKey(object sender, VegaControl.VTextBox.EventArgTab e)
        {
            // A typed code cancels the Tab move. The box is cleared before Add runs, so the next
            // entry starts empty.
            if (_FenetreVente.ValeurRecherche != "")
            {
                e.Cancel = true;
                string CodeTemp = _FenetreVente.ValeurRecherche;
                _FenetreVente.ValeurRecherche = "";
                Add(CodeTemp, (System.Windows.Forms.Control)sender);
            }
            else
            {
                // With an empty search box, Tab moves the list's selected column to the quantity
                // column.
                _FenetreVente.ListDetvte.ColSelect = _FenetreVente.Qte.PosIndex;
            }
            // Processes any keystrokes still queued before control returns.
            System.Windows.Forms.SendKeys.Flush();
        }
        /// <summary>
        /// Permet selon les cas d'afficher les détails du controle de sélection du vendeur ou d'en masquer l'affichage
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlCaissier_Validated(object sender, EventArgs e)
        {
            // A chosen seller is stored with its displayed name and starts the sale. An empty
            // value leaves the seller box enabled and focused, so no sale begins without a seller.
            if (_FenetreVente.ValeurCaissier != "")
            {
                _No_Vendeur = _FenetreVente.ValeurCaissier;
                _VendeurName = _FenetreVente.ControlCaissier.Text;
                DebutDeLaVente(_FenetreVente.ValeurCaissier);
            }
            else
            {
                _FenetreVente.ControlCaissier.Enabled = true;
                _FenetreVente.ControlCaissier.Focus();
            }
        }


        private void ControlNDebit_Validated(object sender, EventArgs e)
        {
            // Once a new debit is being controlled, the debit number box and the debit list search
            // are both locked.
            if (_ControlNouveauDebit)
            {
                _FenetreVente.ControlNDebit.Enabled = false;
                _FenetreVente.RechercheParListeDebit.Enabled = false;
            }
        }
        #endregion

    }
}
