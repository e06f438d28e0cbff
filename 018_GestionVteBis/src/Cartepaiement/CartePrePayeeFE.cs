/*
 * Adds the Windows Forms side of prepaid cards to CartePrePayee. When a sale line is recognised as
 * a card, it shows errors, stores the card data on the line and, if the card options require it,
 * opens AddInfoCarte before reporting the line. When a card is presented, ControlDuMotDePasse runs
 * the store, date, balance, lock and password checks in turn. Outcomes reach the caller through
 * EvValidation, EvErreurDInsertion and EvValidationPassWord, because the dialogs report back
 * through ApresParentReactive handlers.
 */
using System;
using GestionVteBis.Paiement;
using GestionBase.ClassWrite;
using RepGestionSQL;
using TemplateObjet;
using GestionBase.ClassWrite.StuctureTable;
using norteRo;
using norteRo.QueVeuxTu;

namespace GestionVteBis.Cartepaiement
{
	public class CartePrePayeeFE : CartePrePayee
	{
		#region Membres de CartePrePayeeFE

		
		#endregion
        /// <summary>
        /// Raised when the extra-information dialog for a sold card closes with any result other
        /// than OK.
        /// </summary>
        public event EventHandler<EventArgsDetVte> EvErreurDInsertion;
        /// <summary>
        /// Raised when a presented card passes every check in ControlDuMotDePasse, after the
        /// password dialog when one is needed.
        /// </summary>
        public event EventHandler<EventArgsCarte> EvValidationPassWord;
        /// <summary>
        /// Raised with the sale line once its card data is complete, either directly or after
        /// AddInfoCarte closes with OK.
        /// </summary>
        public event EventHandler<EventArgsSaisie> EvValidation;
		public CartePrePayeeFE(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string No_Magasin)
			: base(Traitment, Pool, No_Magasin)
		{
		}
        public CartePrePayeeFE(ProgressTraitment Traitment, ISqlConnectionsPool Pool, System.Data.IDbConnection Connection, string No_Magasin)
            : base(Traitment, Pool, Connection, No_Magasin)
		{
		}


        /// <summary>
        /// Returns the base recognition result unchanged. A card type not linked to this store
        /// shows an error and raises no event; an unrecognised line shows nothing and raises
        /// nothing.
        /// </summary>
        public bool Identif(TDetVte Detvte, ref bool Valide, out torbeZo.OptionCP option, System.Windows.Forms.Form Form, DateTime DateVte, string No_Membre, string Code, string No_CP_Carte, string No_CP_Param, decimal Montant)
        {
            bool Ok = base.Identif(Detvte, ref Valide, out option);
            
            if (!Valide && Ok) System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.Translate("Cette carte ne être vendue dans ce magasin!"), LoadResources.LoadPack.Translate("Erreur de saisie"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            else if (Ok)
            {
                
                torbeZo.DonneeCarteInterne DonneeCarteInterne = new torbeZo.DonneeCarteInterne();
                DonneeCarteInterne.DateDeb = DateVte;
                DonneeCarteInterne.No_Membre = No_Membre;
                DonneeCarteInterne.Code = Code;
                DonneeCarteInterne.Option = option;
                DonneeCarteInterne.No_CP_Carte = No_CP_Carte;
                DonneeCarteInterne.Date_Vte = DateVte;
                DonneeCarteInterne.Montant = Montant;

                // With ValeurMax set, the amount is capped: a Montant of 150 with a MaxValue of
                // 100 gives 100, and a smaller amount is kept.
                if(option.ValeurMax)
                    if(DonneeCarteInterne.Montant>option.MaxValue)
                        DonneeCarteInterne.Montant=option.MaxValue;

                // An empty No_CP_Param falls back to the type registered for the line's
                // No_Critmod.
                if (No_CP_Param != "") DonneeCarteInterne.No_CP_Param = No_CP_Param;
                else DonneeCarteInterne.No_CP_Param = this.DicCritModParam[Detvte.No_Critmod].No_Interne;
        
         
                
                // The line holds this data even if the dialog below is cancelled; only an OK
                // replaces it with the dialog's result.
                Detvte.DonneeCarteInterne = DonneeCarteInterne;


                // The dialog is needed only when the options ask to link a buyer, enter a start
                // date or a password, or force a barcode.
                if (option.LierAvecAcheteur || option.DemanderDateDeb || option.DemanderLePW || option.ForceBarre)
                {
                    AddInfoCarte AddInfoCarte = new AddInfoCarte(option,DonneeCarteInterne, DateVte);
                    AddInfoCarte.ApresParentReactive += delegate(object sender, EventArgs e)
                        {
                            AddInfoCarte Form1 = (AddInfoCarte)sender;
                            if (Form1.DialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                Detvte.DonneeCarteInterne=Form1.Ret;
                                if (EvValidation != null) EvValidation(this, new EventArgsSaisie(Detvte));
                            }
                            else if (EvErreurDInsertion != null) EvErreurDInsertion(this, new EventArgsDetVte(Detvte));
                        };
                    // The dialog's outcome is handled in the ApresParentReactive handler, not
                    // through this method's return value.
                    AddInfoCarte.ShowOwned(Form);
                }
                else if (EvValidation != null) EvValidation(this, new EventArgsSaisie(Detvte));

                
            }



            return Ok;

        }
        /// <summary>
        /// Checks a presented card in a fixed order: store, start date, expiry, balance, then lock.
        /// It stops at the first failure, showing a message and raising no event. A card whose
        /// Date_Validite is DateTime.MinValue skips the expiry check, and a non-empty PW is asked
        /// for through EntrePass before EvValidationPassWord is raised.
        /// </summary>
        public void ControlDuMotDePasse(System.Windows.Forms.Form Form, RetourCarteInterne CarteInterne, DateTime DateVente, string No_Magasin)
        {
            // ok stays true while the store is absent from the card's store list, so true here
            // means rejection.
            bool ok = true;
            foreach (string No_Magasin_Valable in CarteInterne.No_Magasins)
                if (No_Magasin == No_Magasin_Valable)
                {
                    ok = false;
                    break;
                }
            if (ok)
            {

                System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.StringFormat("La carte pré-payée n'est pas valable dans ce magasin"), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (DateVente < CarteInterne.Date_Depart)
            {
                System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.StringFormat("La carte pré-payée ne sera active qu'à partir du {0:d}", CarteInterne.Date_Depart), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (DateVente > CarteInterne.Date_Validite && CarteInterne.Date_Validite != DateTime.MinValue)
            {
                System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.StringFormat("La carte pré-payée n'est plus active depuis le {0:d}", CarteInterne.Date_Validite), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            else if (CarteInterne.Valeur <= 0)
            {
                System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.Translate("La carte pré-payée est vide"), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (CarteInterne.Verrou)
            {
                System.Windows.Forms.MessageBox.Show(Form, LoadResources.LoadPack.Translate("La carte ne peut plus être utilisée"), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            else if (CarteInterne.PW != "")
            {
                // EvValidationPassWord is raised only if this dialog closes with OK; any other
                // result leaves the card ignored with no event.
                EntrePass EntrePass = new EntrePass(CarteInterne.PW);
                EntrePass.ApresParentReactive += delegate(object sender, EventArgs e)
                    {
                        System.Windows.Forms.Form Form1 = (System.Windows.Forms.Form)sender;
                        if (Form1.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            if (EvValidationPassWord != null)
                                EvValidationPassWord(this, new EventArgsCarte(CarteInterne));
                        }
                    };
                EntrePass.ShowOwned(Form);

            }
            else
            {
                if (EvValidationPassWord != null)
                    EvValidationPassWord(this, new EventArgsCarte(CarteInterne));
            }

        }

        /// <summary>
        /// Lets a caller raise EvValidation for a line it completed itself.
        /// </summary>
        public void OnEvValidation(TDetVte Detvte)
        {
            if (EvValidation != null) EvValidation(this, new EventArgsSaisie(Detvte));
        }

        /// <summary>
        /// Carries the sale line whose card information was abandoned.
        /// </summary>
        public class EventArgsDetVte : EventArgs
        {
            public TDetVte DetVte = null;
            public EventArgsDetVte(TDetVte DetVte)
            {
                this.DetVte = DetVte;
            }
        }
        public class EventArgsSaisie : EventArgs
        {
            public TDetVte Detvte = null;
            public EventArgsSaisie(TDetVte Detvte)
            {
                this.Detvte = Detvte;
            }
        }
        public class EventArgsCarte : EventArgs
        {
            public RetourCarteInterne CarteInterne=null;
            public EventArgsCarte(RetourCarteInterne CarteInterne)
            {
                this.CarteInterne = CarteInterne;
            }
        }
	}
}
