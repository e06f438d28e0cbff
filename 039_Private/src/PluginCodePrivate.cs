/*
 * Reacts to an entered code: when it is a valid 13-digit EAN code and the current action is a code
 * search or card creation, it looks for a non-default card type whose format prefix matches the
 * code and which is enabled for the current store. On a match it opens a client edit window with
 * the card number and that type's internal number as context. Once the record is validated, it
 * reports the new member to the caller's QueVeuxTuTA and resumes its processing.
 */
using System;
using System.Collections.Generic;
using TemplateObjet.ParamsControl;
using Listes;
using GestionBase.ClassWrite;
using GestionBase.ClassRead;
using Clients;
using AvForm;
using VegaControl;
using PlugIns.Addons.PluginComportement;
using Ventes;
using TemplateRecord;
using LectureCodeBarres;
using norteRo;
using QueVeuxTu = norteRo.QueVeuxTu;
using TemplateObjet.API;
using GestionBase;
using DesignProgress;
using System.Windows.Forms;

namespace Private
{
    public class PluginCodePrivate : PlugIns.IPluggable
    {
        public event System.EventHandler EvPlugIn;       

        #region variables

        /// <summary>
        /// Set from the context on each RunPlug call and read again by the edit window's handler,
        /// so a later call replaces the instance that handler sees.
        /// </summary>
        private QueVeuxTuTA _QueVeuxTu = null;

        #endregion

        #region Constructeur

        public PluginCodePrivate()
        {            
        }

        #endregion

        #region IPluggable Membres

        public void RunPlug(PlugIns.PluginEntry Options, object param)
        {
            PluginComportementEnvironment p = (PluginComportementEnvironment)param;
            // The caller must pass a PluginComportementEnvironment whose Context is an object
            // array with the QueVeuxTuTA first, or these casts throw.
            _QueVeuxTu = (QueVeuxTuTA)((Object[])p.Context)[0];

            string NoCarte = _QueVeuxTu.ChampRecherche;
            QueVeuxTu.TAction ActiveAction = _QueVeuxTu.Action;

            // All tests must hold: "2001234567890" passes the length and numeric tests, and it is
            // used only if the Ean13 key check also succeeds and the action is RechercheCode or
            // CreateCarte.
            if ((NoCarte.Length == 13) && NoCarte.IsNumeric() && ((TemplateObjet.API.Ean13.VerificationKey(NoCarte))) && ((ActiveAction == QueVeuxTu.TAction.RechercheCode) || (ActiveAction == QueVeuxTu.TAction.CreateCarte)))
            {
                //recherche d'une carte avec le format correspondant au supermarché
                List<TTypeCarte> DaoTypeCartes = null;
                string NoMembre = "";
                // The lock is taken on the shared card-type list itself, and each FormatCode is
                // trimmed and written back into its type while the lock is held.
                lock ((DaoTypeCartes = OVentes.LTypeCartes))
                {
                    foreach (TTypeCarte typ in OVentes.LTypeCartes)
                    {
                        if (!typ.OptionCarte.EncodageDefaut)
                        {
                            typ.OptionCarte.FormatCode = typ.OptionCarte.FormatCode.Trim();
                            // Prefix match: a trimmed format "2001" matches the card
                            // "2001234567890", and an empty format matches every card. The first
                            // type that matches and lists the current store number, compared as
                            // text, wins.
                            if (typ.OptionCarte.FormatCode == NoCarte.Substring(0, typ.OptionCarte.FormatCode.Length))
                            {
                                bool isStore = false;
                                foreach (TCarteMagasin store in typ.CarteMagasins)
                                {
                                    if (store.No_Magasin == _QueVeuxTu.No_Magasin.ToString())
                                    {
                                        isStore = true;
                                        break;
                                    }
                                }

                                if (isStore)
                                {
                                    NoMembre = typ.No_Interne;
                                    break;
                                }
                            }
                        }
                    }
                }

                // When no type matched, no window is opened and only the event below is raised.
                if (NoMembre != "")
                {
                    ClientsModif Edition = new ClientsModif();
                    VForm newFenEdition = Edition.CreateRecordWindow(_QueVeuxTu._Control.FindForm());
                    newFenEdition.Owner = _QueVeuxTu._Control.FindForm();
                    // Runs when the edit window's parent is reactivated. Only a validated record
                    // is reported, as a member return carrying the record's active reference, and
                    // processing resumes through TraitmentCompleteEventHandler if one is set.
                    newFenEdition.ApresParentReactive += new EventHandler((object sender, EventArgs e) =>
                    {
                        IBrowseRecordFormTemplate Template = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
                       
                        if (Template.GetIfRecordValidated())
                        {
                            // Ajout du membre créé
                            QueVeuxTu.RetourClient info = new QueVeuxTu.RetourClient() { TypeInformation = QueVeuxTu.TypeInformation.IsMembre, No_Membre = Convert.ToString(Template.GetActiveReference()) };
                            _QueVeuxTu.Informations.Add(info);

                            // Suite du process
                            if (_QueVeuxTu.TraitmentCompleteEventHandler != null)
                            {
                                bool input = false;
                                _QueVeuxTu.TraitmentCompleteEventHandler(new Traitment(), null, ref input);
                            }
                        }
                    });

                    // Passes the literal "2", the card number and the matching type's No_Interne
                    // to the edit window before its data is loaded.
                    Edition.SetBrowseContext(new Object[] { "2", NoCarte, NoMembre });
                    Edition.LoadData("");
                    // Set only on this path, where the member is reported later from the handler
                    // above rather than during this call.
                    p.NoReturns = "Attendre";
                }
            }

            // Raised on every call, whether or not a window was opened.
            if (EvPlugIn != null)
                EvPlugIn(this, System.EventArgs.Empty);
        }        

        #endregion
    }
}
