/*
 * Event handlers for an order-entry record form, built around SGBDM.Action. Each handler passes it
 * two delegates: one runs the business work on MetierEntrer while holding MutexObj, the other then
 * refreshes the browse grids. Three click handlers save the entry. They clear _Refrech, set it
 * back during the refresh, copy the first entry number into _Reference and set _ValidatedRecord.
 * The category and zoning controls write into the model only while it is in creation mode. The
 * follow-up mode and the reference date reload product-life data and then the quantity grid.
 */
using System;
using System.Windows.Forms;
using RepGestionBase;
using RepGestionSQL;
using VegaControl;
using LienSGBDM;
using AvForm;
using norteRo.Metier;
using norteRo.Metier.Mouvement;
using RepMetier;
using TemplateRecord;
using AvTextBox;
using Listes;
using TelleLio;
using System.Windows;
using DesignProgress;
using TelleLio.Gencod;
using Mouvements.SaisieLignes;

namespace Mouvements
{
    internal partial class SaisieCdeRec : RecordMetier
    {
        /// <summary>
        /// Acts only when IsNotInitGrille and CheckData allow it. Apart from how it reaches the
        /// model (_InfoSaisieCdeRec.Modele rather than MetierEntrer.MetierModele), it does the same
        /// as vButton1_Click.
        /// </summary>
        private void vreloaddate_Click(object sender, EventArgs e)
        {
           if (IsNotInitGrille()) return;
            if (this.CheckData())
            {
                // _Refrech stays false from here until the completion delegate, so it is false
                // throughout the save and the grid rebuilds.
                _Refrech = false;
                SGBDM.Action(base.FindForm(), (ContexteFrontEnd c) =>
                {
                    // ReLoadVieProduit takes the same lock, so a save and a product-life reload
                    // never work on the entry data at the same time.
                    lock (MutexObj)
                    {
                        _InfoSaisieCdeRec.MetierEntrer.SauveAutreDate(c);
                    }
                }, delegate
                {
                    // The criteria list is assigned before it is regenerated, and avCritereManuel1
                    // reads browseCriteres.Liste after that, so this order has to be kept.
                    browseCriteres.Liste = _InfoSaisieCdeRec.Modele.GetCritMods();
                    browseCriteres.GeneListeNonThread();
                    avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.Modele);
                    avCritereManuel1.ListCriteres(browseCriteres.Liste);
                    browsePrix.GeneListeNonThread();
                    // Editing reopens on the first cell only if the grid had focus, so a refresh
                    // does not move the user into a grid they were not using.
                    if (browsePrix.ContainsFocus)
                    {
                        browsePrix.EditPremiereCase();
                    }
                    browseInfos.GeneListeNonThread();
                    browseQte.GeneListeNonThread();
                    if (browseQte.ContainsFocus)
                    {
                        browseQte.EditPremiereCase();
                    }
                    _Refrech = true;
                    // Only the first entry number is kept, then the loop breaks. If GetNoEntetes
                    // yields nothing, _Reference keeps its previous value.
                    foreach (long noEntete in _DatasCdeRec.MetierEntrer.GetNoEntetes())
                    {
                        _Reference = noEntete;
                        break;
                    }
                    // The record is flagged as validated only once every grid has been refreshed.
                    _ValidatedRecord = true;
                });
            }
        }

        /// <summary>
        /// Does nothing when no model is loaded or the model is not being created. Otherwise it
        /// stores slot 1's next choice and its text.
        /// </summary>
        private void avRechFileCat1_DataValidated(object sender, EventArgs e)
        {
            if (null == _InfoSaisieCdeRec.Modele) return;
            if (_InfoSaisieCdeRec.Modele.IsCreation())
            {
                // ne pas MAJ en bloquant, Se traitera dans Set
                _InfoSaisieCdeRec.Modele.SetModeleCategorie(1, avRechFileCat1.NextGenChoix, avRechFileCat1.Text);
            }
        }

        /// <summary>
        /// The same as the slot 1 handler, for category slot 2.
        /// </summary>
        private void avRechFileCat2_DataValidated(object sender, EventArgs e)
        {
            if (null == _InfoSaisieCdeRec.Modele) return;
            if (_InfoSaisieCdeRec.Modele.IsCreation())
            {
                // ne pas MAJ en bloquant, Se traitera dans Set
                _InfoSaisieCdeRec.Modele.SetModeleCategorie(2, avRechFileCat2.NextGenChoix, avRechFileCat2.Text);
            }
        }

        /// <summary>
        /// The same as the slot 1 handler, for category slot 3.
        /// </summary>
        private void avRechFileCat3_DataValidated(object sender, EventArgs e)
        {
            if (null == _InfoSaisieCdeRec.Modele) return;
            if (_InfoSaisieCdeRec.Modele.IsCreation())
            {
                // ne pas MAJ en bloquant, Se traitera dans Set
                _InfoSaisieCdeRec.Modele.SetModeleCategorie(3, avRechFileCat3.NextGenChoix, avRechFileCat3.Text);
            }
        }

        /// <summary>
        /// The same as the slot 1 handler, for category slot 4.
        /// </summary>
        private void avRechFileCat4_DataValidated(object sender, EventArgs e)
        {
            if (null == _InfoSaisieCdeRec.Modele) return;
            if (_InfoSaisieCdeRec.Modele.IsCreation())
            {
                // ne pas MAJ en bloquant, Se traitera dans Set
                _InfoSaisieCdeRec.Modele.SetModeleCategorie(4, avRechFileCat4.NextGenChoix, avRechFileCat4.Text);
            }
        }

        /// <summary>
        /// Runs on every keystroke, so the model receives each intermediate text while it is in
        /// creation mode.
        /// </summary>
        private void schemaZone_TextChanged(object sender, EventArgs e)
        {
            if (null == _InfoSaisieCdeRec.Modele) return;
            if (_InfoSaisieCdeRec.Modele.IsCreation())
            {
                // ne pas MAJ en bloquant, Se traitera dans Set
                _InfoSaisieCdeRec.Modele.SetModeleZonage(schemaZone.Text);
            }
        }

        /// <summary>
        /// Saves through ForceSauveNewAllLigne instead of SauveAutreDate. Unlike the other two save
        /// handlers, it restores _Refrech before the grids reload, and it regenerates the quantity
        /// grid before the price grid.
        /// </summary>
        private void vButton2_Click(object sender, EventArgs e)
        {
           if (IsNotInitGrille()) return;
            if (this.CheckData())
            {
                _Refrech = false;
                SGBDM.Action(base.FindForm(), (ContexteFrontEnd c) =>
                {
                    lock (MutexObj)
                    {
                        _InfoSaisieCdeRec.MetierEntrer.ForceSauveNewAllLigne(c);
                    }
                }, delegate
                {
                    _Refrech = true;
                    browseCriteres.Liste = _InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
                    browseCriteres.GeneListeNonThread();
                    this.avGencods1.AffectLectureCritMod(this._InfoSaisieCdeRec.MetierEntrer.MetierModele);
                    this.avCritereManuel1.ListCriteres(this.browseCriteres.Liste);
                    browseInfos.GeneListeNonThread();
                    browseQte.GeneListeNonThread();
                    if (browseQte.ContainsFocus)
                    {
                        browseQte.EditPremiereCase();
                    }
                    browsePrix.GeneListeNonThread();
                    if (browsePrix.ContainsFocus)
                    {
                        browsePrix.EditPremiereCase();
                    }
                    foreach (long noEntete in _DatasCdeRec.MetierEntrer.GetNoEntetes())
                    {
                        _Reference = noEntete;
                        break;
                    }
                    _ValidatedRecord = true;
                });
            }
        }

        /// <summary>
        /// Identical to vreloaddate_Click except that the criteria come from
        /// MetierEntrer.MetierModele.
        /// </summary>
        private void vButton1_Click(object sender, EventArgs e)
        {
            if (IsNotInitGrille()) return;
            if (this.CheckData())
            {
                _Refrech = false;
                SGBDM.Action(base.FindForm(), (ContexteFrontEnd c) =>
                {
                    lock (MutexObj)
                    {
                        _InfoSaisieCdeRec.MetierEntrer.SauveAutreDate(c);
                    }
                }, delegate
                {
                    browseCriteres.Liste = _InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
                    browseCriteres.GeneListeNonThread();
                    this.avGencods1.AffectLectureCritMod(this._InfoSaisieCdeRec.MetierEntrer.MetierModele);
                    this.avCritereManuel1.ListCriteres(this.browseCriteres.Liste);
                    browsePrix.GeneListeNonThread();
                    if (browsePrix.ContainsFocus)
                    {
                        browsePrix.EditPremiereCase();
                    }
                    browseInfos.GeneListeNonThread();
                    browseQte.GeneListeNonThread();
                    if (browseQte.ContainsFocus)
                    {
                        browseQte.EditPremiereCase();
                    }
                    _Refrech = true;
                    foreach (long noEntete in _DatasCdeRec.MetierEntrer.GetNoEntetes())
                    {
                        _Reference = noEntete;
                        break;
                    }
                    _ValidatedRecord = true;
                });
            }
        }

        /// <summary>
        /// Each change of the reference date triggers a reload on the database.
        /// </summary>
        private void avDateRef_DataChanged(object sender, EventArgs e)
        {
            ReLoadVieProduit();
        }

        private void vModeleSuivie_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The date is enabled only when the selected item is a ModeleSuivi equal to
            // Chronologie. A null selection, a non-ModeleSuivi item or any other mode disables it,
            // and the reload still runs.
            this.avDateRef.Enabled = ((this.vModeleSuivie.SelectedItem is MetierModele.ModeleSuivi && (MetierModele.ModeleSuivi?)((MetierModele.ModeleSuivi)this.vModeleSuivie.SelectedItem) == MetierModele.ModeleSuivi.Chronologie));
            ReLoadVieProduit();
        }

        /// <summary>
        /// The mode and the date are read on the UI thread before the action starts, so the worker
        /// delegate uses these captured values. .Date drops the time of day, so 14:30 on a given
        /// day becomes 00:00 on that same day.
        /// </summary>
        private void ReLoadVieProduit()
        {
            var m = this.vModeleSuivie.SelectedItem as MetierModele.ModeleSuivi?;
            var d= this.avDateRef.Date.Date;

            // Skipped when the selection is not a ModeleSuivi (the nullable cast then gives no
            // value) or when the control is not yet on a form, for example while the form is being
            // built.
            if (m.HasValue && this.FindForm() != null)
            {
                SGBDM.Action(this.FindForm(), (ContexteFrontEnd f) =>
                {
                    lock (MutexObj)
                    {
                        // This goes through _DatasCdeRec, whereas the save handlers call
                        // MetierEntrer on _InfoSaisieCdeRec.
                        this._DatasCdeRec.MetierEntrer.ReLoadVieProduit(f, m.Value, d);
                    }
                }, delegate
                    {
                        // Only the quantity grid is regenerated after the reload.
                        this.browseQte.GeneListeNonThread();
                    });
            }
            
        }

        /// <summary>
        /// Releases the designer components container before handing over to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
