/*
 * Pairs save and load steps with follow-up handlers for an order-entry form. Each Sauve method
 * takes a ContexteFrontEnd, locks MutexObj and calls a save on _InfoSaisieCdeRec.MetierEntrer. Its
 * Apres counterpart takes a Traitment, rebuilds the criteria, price, info and quantity grids,
 * stores the first header number in _Reference and sets _ValidatedRecord. ChargementModele.Charge
 * loads a model's lines and its season under the same lock, and Applique then pushes the model's
 * unit, sizes and season onto the form. SelectionModele.ReinitialiseSurErreur puts the grids back
 * to unit defaults when a model cannot be used.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TelleLio;
using TelleLio.Gencod;
using Browse;
using DesignProgress;
using LienSGBDM;
using Listes;
using Mouvements.SaisieLignes;
using Mouvements.Utilitaires;
using norteRo.Metier.BaseSetup;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierModele;
using RepCommon;
using RepCommon.TInstruction;
using RepGestionBase;
using RepGestionSQL;
using SelectionUniversel;
using TemplateRecord;


namespace Mouvements
{
    internal partial class SaisieCdeRec : RecordMetier
    {
        /// <summary>
        /// Static, so one lock object is shared by every instance of the form; save and model-load
        /// calls take it so they do not overlap.
        /// </summary>
        public static object MutexObj = new object();


        /// <summary>
        /// Asks avGencods1 to show the error for this numeric code; the two methods below do the
        /// same with another code and with 0.
        /// </summary>
        private void AfficheErreurGencod1()
        {
            avGencods1.GetErreur(150994983);
        }

        private void AfficheErreurGencod2()
        {
            avGencods1.GetErreur(150995095);
        }

        private void AfficheErreurGencod()
        {
            avGencods1.GetErreur(0);
        }

        private void SauveNouvellesLignes(ContexteFrontEnd c)
        {
            // Takes the shared lock so this save cannot run while another save or a model load
            // holds MutexObj.
            lock (MutexObj)
                _InfoSaisieCdeRec.MetierEntrer.ForceSauveNewAllLigne(c);
        }


        /// <summary>
        /// Criteria come from MetierEntrer.MetierModele. browseCriteres.Liste must be assigned
        /// first, because avCritereManuel1 is filled from that same list afterwards.
        /// </summary>
        private void ApresSauveNouvellesLignes(Traitment t)
        {
            _Refrech = true;
            browseCriteres.Liste = this._InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.MetierEntrer.MetierModele, null);
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browseInfos.GeneListeNonThread();
            browseQte.GeneListeNonThread();
            // Re-enters the first cell only when the grid already has focus, so regenerating a
            // grid does not take focus from another control.
            if (browseQte.ContainsFocus)
                browseQte.EditPremiereCase();
            browsePrix.GeneListeNonThread();
            if (browsePrix.ContainsFocus)
                browsePrix.EditPremiereCase();
            // Keeps only the first header number and leaves the loop. If GetNoEntetes returns
            // nothing, _Reference keeps its previous value; for headers 12 and 15 it becomes 12.
            foreach (long l in _DatasCdeRec.MetierEntrer.GetNoEntetes())
            {
                _Reference = l;
                break;
            }
            _ValidatedRecord = true;
        }


        private void SauveAutreDateModele(ContexteFrontEnd c)
        {
            lock (MutexObj)
                _InfoSaisieCdeRec.MetierEntrer.SauveAutreDate(c);
        }

        /// <summary>
        /// Unlike the handler for new lines, this one reads criteria from _InfoSaisieCdeRec.Modele,
        /// refreshes prices before infos and quantities, and sets _Refrech after the grids.
        /// </summary>
        private void ApresSauveAutreDateModele(Traitment t)
        {
            browseCriteres.Liste = this._InfoSaisieCdeRec.Modele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.Modele, null);
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browsePrix.GeneListeNonThread();
            if (browsePrix.ContainsFocus)
                browsePrix.EditPremiereCase();
            browseInfos.GeneListeNonThread();
            browseQte.GeneListeNonThread();
            if (browseQte.ContainsFocus)
                browseQte.EditPremiereCase();
            _Refrech = true;
            foreach (long l in _DatasCdeRec.MetierEntrer.GetNoEntetes())
            {
                _Reference = l;
                break;
            }
            _ValidatedRecord = true;
        }


        private void SauveNouvellesLignesPiece(ContexteFrontEnd c)
        {
            lock (MutexObj)
                _InfoSaisieCdeRec.MetierEntrer.ForceSauveNewAllLigne(c);
        }

        /// <summary>
        /// Same steps and order as ApresSauveNouvellesLignes.
        /// </summary>
        private void ApresSauveNouvellesLignesPiece(Traitment t)
        {
            _Refrech = true;
            browseCriteres.Liste = this._InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.MetierEntrer.MetierModele, null);
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browseInfos.GeneListeNonThread();
            browseQte.GeneListeNonThread();

            if (browseQte.ContainsFocus)
                browseQte.EditPremiereCase();
            browsePrix.GeneListeNonThread();

            if (browsePrix.ContainsFocus)
                browsePrix.EditPremiereCase();
            foreach (long l in _DatasCdeRec.MetierEntrer.GetNoEntetes())
            {
                _Reference = l;
                break;
            }
            _ValidatedRecord = true;
        }


        private void SauveAutreDateEntree(ContexteFrontEnd c)
        {
            lock (MutexObj)
                _InfoSaisieCdeRec.MetierEntrer.SauveAutreDate(c);
        }

        /// <summary>
        /// Same order as ApresSauveAutreDateModele, but criteria come from
        /// MetierEntrer.MetierModele instead of _InfoSaisieCdeRec.Modele.
        /// </summary>
        private void ApresSauveAutreDateEntree(Traitment t)
        {
            browseCriteres.Liste = this._InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
            browseCriteres.GeneListeNonThread();
            avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.MetierEntrer.MetierModele, null);
            avCritereManuel1.ListCriteres(browseCriteres.Liste);
            browsePrix.GeneListeNonThread();
            if (browsePrix.ContainsFocus)
                browsePrix.EditPremiereCase();
            browseInfos.GeneListeNonThread();
            browseQte.GeneListeNonThread();
            if (browseQte.ContainsFocus)
                browseQte.EditPremiereCase();
            _Refrech = true;
            foreach (long l in _DatasCdeRec.MetierEntrer.GetNoEntetes())
            {
                _Reference = l;
                break;
            }
            _ValidatedRecord = true;
        }

        /// <summary>
        /// Plain holder of two integer fields with no behaviour of its own.
        /// </summary>
        private class QteGratuite
        {
            public int Qte;
            public int Gratuite;
        }

        /// <summary>
        /// Instance is built once by the static constructor. ActionSauvegarde is a static delegate
        /// shared by all users and stays null until something assigns it.
        /// </summary>
        [Serializable]
        private sealed class CacheActions
        {
            public static readonly CacheActions Instance;
            public static Action<ContexteFrontEnd> ActionSauvegarde;

            static CacheActions()
            {
                Instance = new CacheActions();
            }

            public CacheActions()
            {
            }
        }

        /// <summary>
        /// Links a form instance to a model number kept as text; Charge converts it with
        /// Convert.ToInt64, so a non-numeric value throws there.
        /// </summary>
        private sealed class SelectionModele
        {
            public SaisieCdeRec Saisie;
            public string no_modele;

            public SelectionModele()
            {
            }

            /// <summary>
            /// Clears the model selector, sets unit metric and size 1 on the three grids and on
            /// vAfficheurDonnee, hides the pack-count column, then regenerates the grids. It
            /// returns true in every case.
            /// </summary>
            internal bool ReinitialiseSurErreur(Traitment tt, Exception ee)
            {
                Saisie.avSelectModele1.ResetObject();
                Saisie.browsePrix.SystemeMetrique = SystemeMetrique.Unitaire;
                Saisie.browseQte.SystemeMetrique = SystemeMetrique.Unitaire;
                Saisie.browseInfos.SystemeMetrique = SystemeMetrique.Unitaire;
                this.Saisie.vAfficheurDonnee.SystemeMetrique = SystemeMetrique.Unitaire;
                Saisie.browsePrix.Taille = 1;
                Saisie.browsePrix.TailleConvert = 1;
                Saisie.browseQte.Taille = 1;
                Saisie.browseQte.TailleConvert = 1;
                Saisie.browseInfos.Taille = 1;
                Saisie.browseInfos.TailleConvert = 1;
                this.Saisie.vAfficheurDonnee.Taille = 1;
                this.Saisie.vAfficheurDonnee.TailleConvert = 1;
                Saisie.browseQte.QteNbColis.NonVisible = true;
                Saisie.browsePrix.GeneListeNonThread();
                if (Saisie.browsePrix.ContainsFocus)
                    Saisie.browsePrix.EditPremiereCase();
                Saisie.browseInfos.GeneListeNonThread();
                Saisie.browseQte.GeneListeNonThread();
                if (Saisie.browseQte.ContainsFocus)
                    Saisie.browseQte.EditPremiereCase();
                Saisie._Refrech = true;
                return true;
            }
        }

        /// <summary>
        /// Carries state between two steps: Charge fills no_saison and libellesaison through
        /// LitSaison, and Applique copies them onto the form, so Charge must run first.
        /// </summary>
        private sealed class ChargementModele
        {
            public ModeleSuivi ms;
            public System.DateTime dateref;
            public MetierGencod metiergencod;
            public long? no_saison;
            public string libellesaison;
            public SelectionModele Selection;
            public Action<SQLReaderResult> LectureSaison;

            public ChargementModele()
            {
            }

            internal void Charge(ContexteFrontEnd c)
            {
                lock (MutexObj)
                {
                    // Reloads lines only when no model is loaded or its number differs; with model
                    // 42 loaded and no_modele "42", the existing lines are kept.
                    if (Selection.Saisie._InfoSaisieCdeRec.Modele == null ||
                        Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleNoModele() != Convert.ToInt64(Selection.no_modele))
                        Selection.Saisie._DatasCdeRec.MetierEntrer.LoadLigneModeleSansQuarantaine(c,
                            Convert.ToInt64(Selection.no_modele), null, true, ms, dateref);
                    if (Selection.Saisie._InfoSaisieCdeRec.Modele != null)
                    {
                        metiergencod = Selection.Saisie._InfoSaisieCdeRec.Modele.AddGencod(c, false, false, TTypeDeCode.EAN13);
                        // The flag is only ever set to true here, never cleared, so an earlier
                        // load that found a second currency leaves it on.
                        if (Selection.Saisie._DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie() != null)
                            Selection.Saisie._bUseEnteteCurrency = true;
                        if (Selection.Saisie._bUseEnteteCurrency)
                            Selection.Saisie._UniqueSecondCurrency =
                                MetierMonnaiesParites.LoadFromParite(c,
                                    Selection.Saisie._DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie().Value,
                                    Selection.Saisie._DatasCdeRec.MetierEntrer.GetAllDateEnt());
                        // A model with no sub-family reads no season. Rows are ordered by type so
                        // LitSaison sees them in a fixed order.
                        if (Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleSous_Famille().HasValue)
                        {
                            string query = Selection.Saisie._CalQuery("sous_famille",
                                Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleSous_Famille().Value, 0);
                            query += " ORDER BY type";
                            // Caches the LitSaison delegate in LectureSaison on first use and
                            // reuses it on later calls.
                            c.SQLReader(query, LectureSaison ?? (LectureSaison = LitSaison));
                        }
                    }
                }
            }

            /// <summary>
            /// Keeps the first row whose column 4 is not null: column 4 is read as the season
            /// number and column 5 as its label. For column 4 values null, 7, 9 the result is 7.
            /// no_saison is never cleared, so a reused instance keeps its first season.
            /// </summary>
            internal void LitSaison(SQLReaderResult data)
            {
                if (!no_saison.HasValue && !data.DataReader.IsDBNull(4))
                {
                    no_saison = data.DataReader.GetInt64(4);
                    libellesaison = data.DataReader.GetString(5);
                }
            }

            /// <summary>
            /// Dereferences _InfoSaisieCdeRec.Modele without a check, so a model must be loaded
            /// before this runs.
            /// </summary>
            internal void Applique(Traitment tt)
            {
                bool bbb = true;
                // Applies the delivery date from avDatePrevLiv to all lines before the stores and
                // parities are rebuilt.
                Selection.Saisie._DatasCdeRec.MetierEntrer.SetAllDatePre(Selection.Saisie.avDatePrevLiv.Date, false);
                Selection.Saisie._Magasins = new CMagasins(Selection.Saisie._InfoSaisieCdeRec);
                Selection.Saisie.InitParite();
                Selection.Saisie._No_Saison = no_saison;
                Selection.Saisie._DefSeasonName = libellesaison;
                Selection.Saisie._bCreationModele = false;
                Selection.Saisie.avGencods1.AffectLectureCritMod(Selection.Saisie._InfoSaisieCdeRec.Modele, null);
                Selection.Saisie._Affichage();
                Selection.Saisie._LoadInfoRentaMvt();
                Selection.Saisie.browsePrix.SystemeMetrique = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleUnite();
                Selection.Saisie.browseQte.SystemeMetrique = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleUnite();
                Selection.Saisie.browseInfos.SystemeMetrique = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleUnite();
                this.Selection.Saisie.vAfficheurDonnee.SystemeMetrique = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleUnite();
                // Taille takes the model's purchase size and TailleConvert its sale size, on every
                // grid and on the display alike.
                Selection.Saisie.browsePrix.Taille = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnAchat();
                Selection.Saisie.browsePrix.TailleConvert = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnVente();
                Selection.Saisie.browseQte.Taille = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnAchat();
                Selection.Saisie.browseQte.TailleConvert = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnVente();
                Selection.Saisie.browseInfos.Taille = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnAchat();
                Selection.Saisie.browseInfos.TailleConvert = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnVente();
                this.Selection.Saisie.vAfficheurDonnee.Taille = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnAchat();
                this.Selection.Saisie.vAfficheurDonnee.TailleConvert = Selection.Saisie._InfoSaisieCdeRec.Modele.GetModeleTailleEnVente();
                // Set to true as soon as any criterion has no No_ColisGrille, because bbb is
                // always true. If one of three criteria lacks it, the pack-count column is hidden;
                // with no criteria it stays visible.
                bool pasDeGrille = false;
                foreach (CritMod cm in Selection.Saisie._InfoSaisieCdeRec.Modele.GetCritMods())
                    if (!cm.No_ColisGrille.HasValue)
                        pasDeGrille |= bbb;
                Selection.Saisie.browseQte.QteNbColis.NonVisible = pasDeGrille;
                Selection.Saisie.browsePrix.GeneListeNonThread();
                if (Selection.Saisie.browsePrix.ContainsFocus)
                    Selection.Saisie.browsePrix.EditPremiereCase();
                Selection.Saisie.browseInfos.GeneListeNonThread();
                Selection.Saisie.browseQte.GeneListeNonThread();
                if (Selection.Saisie.browseQte.ContainsFocus)
                    Selection.Saisie.browseQte.EditPremiereCase();
                Selection.Saisie._Refrech = true;
                // Points every Proprieter at the newly applied model, so they read the same model
                // as the grids.
                foreach (Proprieter p in Selection.Saisie.listProprieter)
                    p.MetierModele = Selection.Saisie._InfoSaisieCdeRec.Modele;
            }
        }
    }
}
