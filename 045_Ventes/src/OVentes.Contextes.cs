/*
 * Nested context objects of OVentes that carry state between a background database or replication
 * step and the code that applies its result to the current sale. Work methods take a Traitment and
 * ProgressStats and only fill fields, while each Complete method takes the Traitment, an Exception
 * and a ref flag and acts only when Error is null. The debit in progress (_DebitEncours), the sale
 * window and InfoVente belong to the parent OVentes and are reached through the Parent or fr
 * reference. Dialog contexts react to a dialog closing and act only on DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using TemplateObjet;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepClient;

using AvForm;
using TelleLio.Lieur;
using GestionBase.ClassWrite;
using Listes;
using DesignProgress;
using VReport.Formaters;
using LoadResources;
using LienSGBDM;
using LienSGBDM.Impressions;
using CustomReports;
using ManagedReports.Elements;

using GestionVteBis.Reservation;
using GestionVteBis.Cartepaiement;
using sydaZo.GestionCdes;

using qtStock = norteRo.QueVeuxTu.TAction;

namespace Ventes
{
	public partial class OVentes : IOVentes
	{
		private sealed partial class FinDebitContexte
		{
			/// <summary>
			/// Runs after a debit has been finished: it resets the parent to a new, empty debit
			/// waiting for a caissier. Nothing is reset if the step failed.
			/// </summary>
			public void FinDebitComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					// The next debit number comes from the max value held by this context; it is
					// shown and passed to InitNewDebit below.
					fr._MaxNDebit = max;
					fr._DebitEncours = null;
					// The promotion engine is detached by passing the debit field, which was just
					// set to null.
					fr._Promo.SetDebit(fr._DebitEncours);
					fr._Verrou = false;
					fr.InfoVente.No_Caissier = "";
					fr.InfoVente.Vendeur = null;
					fr.InfoVente.Membre = null;
					fr.InfoVente.Carte = null;
					fr.InfoVente.OComptes = null;
					fr.InfoVente.OBons = null;
					// Fresh empty collections replace the previous lines and payments before the
					// lists are cleared and regenerated, so no row of the finished debit stays
					// bound.
					fr._FenetreVente.ListDetvte.ClassWrites = new TDetVtes();
					fr._FenetreVente.ListReglement.ClassWrites = new TModRegs();
					fr._FenetreVente.ControlRecherche.Enabled = false;
					fr._FenetreVente.ControlCaissier.Enabled = false;
					fr._FenetreVente.ControlCaissier.ResetObject();
					fr._FenetreVente.ControlNDebit.Enabled = true;
					fr._FenetreVente.RechercheParListeDebit.Enabled = true;
					fr._FenetreVente.ListDetvte.Items.Clear();
					fr._FenetreVente.ListReglement.Items.Clear();
					// Keeps the displayed debit number in step with _MaxNDebit.
					fr._FenetreVente.ValeurNDebit = fr._MaxNDebit;
					fr._FenetreVente.ValeurCaissier = "";
					fr._FenetreVente.InitNewDebit(fr._MaxNDebit);
					fr._FenetreVente.ListDetvte.SaisieBox = false;
					fr._FenetreVente.ListReglement.SaisieBox = false;
					fr._FenetreVente.ListDetvte.GeneListeNonThread();
					fr._FenetreVente.ListReglement.GeneListeNonThread();
					fr.InformationHtml();
					// The phase goes back to EnAttente and the window updates its controls for
					// that phase.
					fr._PhaseDeVente = PhaseDeVente.EnAttente;
					fr._FenetreVente.ChangementDePhase(fr._PhaseDeVente);
					if (fr._FenetreVente.Diaporama != null)
					{
						fr._FenetreVente.Diaporama.NoDiaporama = 0;
					}
					ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.ModeVente = false;
					fr._FenetreVente.ControlNDebit.Focus();
					// With this option the Tab keystroke moves focus off the debit number field
					// just focused, as if the user had confirmed the proposed number.
					if (fr.InfoVente.OptionsVente.ValiderLeCodeDebit)
					{
						SendKeys.Send("{Tab}");
					}
					fr._Verrou = false;
				}
			}
		}

		/// <summary>
		/// Loads the seller for InfoVente.No_Caissier and then opens the sale phase with that
		/// seller.
		/// </summary>
		private sealed class ContexteVendeur
		{
			public LVendeur Vendeur;
			public OVentes Parent;

			/// <summary>
			/// Work step: Vendeur is filled by the raw reader callback during Execute and stays
			/// null if the callback never runs.
			/// </summary>
			public void LectureVendeur(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions);
				reader.RawTraitement += (SQLDirectReader Reader) =>
				{
					Vendeur = LVendeur.CreateOnVendeur(Parent.InfoVente.No_Caissier, Reader);
				};
				reader.Execute(Source);
			}

			/// <summary>
			/// Applies the loaded seller. A new debit is built only outside modification mode; in
			/// modification the existing _DebitEncours is kept and only gets the seller.
			/// </summary>
			public void LectureVendeurComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					Parent.InfoVente.Vendeur = Vendeur;
					if (!Parent.EnModif)
					{
						// The new debit gets its header (sale date, store, till, store code, user
						// profile) and update options (auto update, negative stock, discount and
						// decimal settings) from the current parameters.
						Parent._DebitEncours = new TLigVte(
							new TLigVte.TInfoEntete(Parent.InfoVente.Date_Vte, Parent.InfoVente.No_Magasin, Parent.InfoVente.Caisse, Parent.InfoVente.Code_Magasin, SGBDM.Replicateur.CurrentUser.No_Profil),
							new TLigVte.TOptionMaj(quaveZa.ParamVente.OptionVente.MajAuto, quaveZa.ParamVente.OptionVente.Negatif, Parametre.CurrentUser.Params.Comportement.RbRemise, Parametre.CurrentUser.Params.Comportement.DateDActivation, Parametre.CurrentUser.Params.Comportement.TailleDecimal));
						Parent._Promo.SetDebit(Parent._DebitEncours);
						// The debit is bound to the promotion engine and linked before its
						// counters are zeroed and its entry number is set.
						Parent.Lieur(Parent._DebitEncours);
						Parent._DebitEncours.No_EntVte = Parent.InfoVente.No_EntVte;
						Parent._DebitEncours.CompteurAZero();
						Parent._DebitEncours.CarteActive = true;
						Parent._FenetreVente.ActivationCarte.Checked = false;
						Parent.InfoVente.MinPoint = 0;
						Parent._FenetreVente.ControlRecherche.Enabled = true;
						Parent._FenetreVente.ControlNote.Enabled = true;
						Parent._FenetreVente.ControlCaissier.Enabled = false;
						Parent._FenetreVente.ValeurRecherche = "";
						Parent._FenetreVente.ControlRecherche.Focus();
						Parent._FenetreVente.ListDetvte.SaisieBox = true;
						Parent._FenetreVente.ListReglement.SaisieBox = true;
					}
					// The debit gets a clone of the seller, so it does not share the instance
					// stored in InfoVente.Vendeur.
					Parent._DebitEncours.SetVendeur((LVendeur)Vendeur.Clone());
					Parent.AfficheDebit(Parent._DebitEncours);
					Parent._PhaseDeVente = PhaseDeVente.Vente;
					Parent._FenetreVente.ChangementDePhase(Parent._PhaseDeVente);
					// Sends Alt+A to the window once the sale phase is active.
					SendKeys.Send("%a");
				}
			}
		}

		/// <summary>
		/// Carries the parent and the edit event of a payment cell being edited, so a later step
		/// can reopen that cell.
		/// </summary>
		private sealed class ContexteEdition
		{
			public OVentes Parent;
			public EventArgsEdit e;
		}

		/// <summary>
		/// Wraps the payment line whose card is being checked.
		/// </summary>
		private sealed class ContexteModReg
		{
			public TModReg ModReg;
		}

		/// <summary>
		/// Wraps the card code typed by the user.
		/// </summary>
		private sealed class ContexteCode
		{
			public string code;
		}

		/// <summary>
		/// Looks up a prepaid card by code for a reload payment and rejects the payment line if the
		/// card cannot be reloaded.
		/// </summary>
		private sealed class ContexteCarte
		{
			public ContexteCode Code;
			public ContexteModReg Reglement;
			public ContexteEdition Edition;
			public TCP_Carte carte;

			/// <summary>
			/// Work step: carte is set by the raw reader callback and stays null when no card
			/// matches Code.code.
			/// </summary>
			public void LectureCarte(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions);
				reader.RawTraitement += (SQLDirectReader Reader) =>
				{
					carte = TCP_Carte.CreateCP_CarteCode(Code.code, Reader);
				};
				reader.Execute(Source);
			}

			/// <summary>
			/// Checks run in order: rechargeable, then sold, then not yet started, then expired.
			/// Each failing check shows a message, removes the payment line from the debit and
			/// sends Alt+A.
			/// </summary>
			public void LectureCarteComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				OVentes parent = Edition.Parent;
				// An error and a missing card both lead to the "no card found" message.
				if (Error == null && carte != null)
				{
					Reglement.ModReg.SetCP_Carte(carte);
					torbeZo.OptionCP option = carte.CP_Param.OptionCarte;
					if (!option.Rechargeable)
					{
						MessageBox.Show(parent._FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est pas rechargeable"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						parent._DebitEncours.SuppressionReglement(Reglement.ModReg);
						SendKeys.Send("%a");
					}
					else if (!carte.Vendue)
					{
						MessageBox.Show(parent._FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'a jamais été vendue. Elle ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						parent._DebitEncours.SuppressionReglement(Reglement.ModReg);
						SendKeys.Send("%a");
					}
					// A start date after the sale date means the card is not active yet.
					if (carte.Date_Depart > parent.InfoVente.Date_Vte)
					{
						MessageBox.Show(parent._FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est pas encore valide. Elle ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						parent._DebitEncours.SuppressionReglement(Reglement.ModReg);
						SendKeys.Send("%a");
					}
					else if (carte.Date_Validite != DateTime.MinValue && carte.Date_Validite < parent.InfoVente.Date_Vte && !option.RecalculValidite)
					{
						MessageBox.Show(parent._FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est plus valide et ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						parent._DebitEncours.SuppressionReglement(Reglement.ModReg);
						SendKeys.Send("%a");
					}
					// Reopens the amount column of the edited payment row.
					parent._FenetreVente.ListReglement.EditCase(Edition.e.Ligne, parent._FenetreVente.Montant.PosIndex);
				}
				else
				{
					// The message tells the user to type "ab" to leave the input field.
					MessageBox.Show(parent._FenetreVente.GetForm(), LoadPack.Translate("Aucune carte de trouvée.\nPour sortie de ce champ de saisie taper \"ab\"."), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		/// <summary>
		/// Applies the details typed in the AddInfoCarte dialog to a prepaid card sale line.
		/// </summary>
		private sealed class ContexteCartePrePayee
		{
			public TDetVte detvte;
			public OVentes Parent;

			/// <summary>
			/// Only OK stores saisie.Ret on the line and passes it to the prepaid card validation.
			/// Any other result leaves the line unchanged.
			/// </summary>
			public void AddInfoCarteFermee(object sender, EventArgs e)
			{
				AddInfoCarte saisie = (AddInfoCarte)sender;
				if (saisie.DialogResult == DialogResult.OK)
				{
					detvte.DonneeCarteInterne = saisie.Ret;
					Parent._CartePrePayee.OnEvValidation(detvte);
				}
			}
		}

		/// <summary>
		/// Handles the reservation list dialog: links a chosen reservation or order to the debit,
		/// or prints a chosen quote.
		/// </summary>
		private sealed class ContexteReservation
		{
			public ListeReservation lr;
			public OVentes Parent;

			/// <summary>
			/// For reservations and orders, a non-zero total first opens the deposit dialog without
			/// waiting for it. The order is then linked at once, whatever happens in that dialog.
			/// </summary>
			public void ListeReservationFermee(object sender, EventArgs e)
			{
				if (lr.DialogResult == DialogResult.OK && (lr.TypeCommande == TypeCdeClient.Reservation || lr.TypeCommande == TypeCdeClient.Commande))
				{
					InfosCommande commande = new InfosCommande();
					commande.no_entcdecli = lr.No_Si_EntCdeCli;
					commande.total = lr.MontantTotal;
					string noMembre = lr.No_MembreRet;
					if (commande.total != 0)
					{
						ContexteAcompte acompte = new ContexteAcompte();
						acompte.Commande = commande;
						acompte.Reservation = this;
						acompte.gar = new Ventes.GestionVente.GenerationAcompteResevation();
						acompte.gar.ApresParentReactive += new EventHandler(acompte.AcompteFerme);
						acompte.gar.ShowOwned(Parent._FenetreVente.GetForm());
					}
					// An order number already linked to this debit is not added a second time.
					bool dejaLiee = false;
					foreach (TLigVteCdeCli ligne in Parent._DebitEncours.LigVteCdeClis)
					{
						if (commande.no_entcdecli == ligne.No_Si_EntCdeCli)
						{
							dejaLiee = true;
							break;
						}
					}
					if (!dejaLiee)
					{
						TLigVteCdeCli lien = new TLigVteCdeCli();
						lien.No_Si_EntCdeCli = commande.no_entcdecli;
						lien.No_LigVte = Parent._DebitEncours.No_Interne;
						Parent._DebitEncours.LigVteCdeClis.Add(lien);
					}
					Parent._FenetreVente.ControlRecherche.Focus();
					// The order's customer is applied only when no customer is loaded or readable
					// and the dialog returned a member number.
					if ((Parent.InfoVente.Membre == null || !Parent.InfoVente.Membre.ReadOk()) && noMembre != "") Parent.ChangeClient(noMembre);
				}
				else if (lr.DialogResult == DialogResult.OK && lr.TypeCommande == TypeCdeClient.Devis)
				{
					// A quote is not linked. It is printed with the BON_DEVIS_CLIENT report for
					// the chosen order number.
					VForm form = Parent._FenetreVente.GetForm();
					VReporter.LoadPrintEnvAndLaunch(form, new VReporter.LaunchHandler(this.ImpressionDevis), null, null);
				}
			}

			public IPrintableFormater ImpressionDevis(ContexteMetier ctx)
			{
				CustomReport report = new CustomReport(ctx, "BON_DEVIS_CLIENT");
				return report.BuildAndRender(ctx, (EMElementLibrary)null, (CustomReportOptions)null, (CultureInfo)null, new string[] { lr.No_Si_EntCdeCli });
			}

			/// <summary>
			/// Number and total amount of the chosen order.
			/// </summary>
			internal sealed class InfosCommande
			{
				public string no_entcdecli;
				public decimal total;
			}

			/// <summary>
			/// State of the deposit dialog opened for a reservation or order.
			/// </summary>
			internal sealed class ContexteAcompte
			{
				public InfosCommande Commande;
				public ContexteReservation Reservation;
				public Ventes.GestionVente.GenerationAcompteResevation gar;

				/// <summary>
				/// On OK, a payment line is added for the order, based on the deposit (ReglementAC)
				/// or the ReglementAR payment method depending on gar.Acompte.
				/// </summary>
				public void AcompteFerme(object sender2, EventArgs e2)
				{
					if (gar.DialogResult == DialogResult.OK)
					{
						OVentes parent = Reservation.Parent;
						TReglement reglement = null;
						if (gar.Acompte) reglement = (TReglement)parent.InfoVente.ReglementAC.Clone();
						else reglement = (TReglement)parent.InfoVente.ReglementAR.Clone();
						TModReg modReg = new TModReg();
						modReg.SetReglement(reglement);
						modReg.SetSi_EntCdeCli(Commande.no_entcdecli);
						// The amount is a percentage of the order total, rounded with decimal
						// rounding to even and made negative. For example, a total of 250 at 30
						// gives -75, and a total of 125 at 10 gives 12.5, which rounds to -12.
						modReg.Rg = -Math.Round(Commande.total * gar.P100 / 100m);
						parent._DebitEncours.ModRegs.Add(modReg);
						parent._FenetreVente.ListReglement.SelectReference = modReg;
						parent._FenetreVente.ListReglement.ActiveFocus = false;
						parent.AfficheDebit(parent._DebitEncours);
					}
				}
			}
		}

		/// <summary>
		/// Loads the client orders selected in a browse list and adds their remaining quantities to
		/// the debit as sale lines.
		/// </summary>
		private sealed class ContexteCommandesClient
		{
			public CommandeClient[] ccs;
			public Dictionary<string, string> dic;
			public object source;
			public BrowseEventDataArgs e;
			public OVentes Parent;

			/// <summary>
			/// Work step: reads the selected orders, keeps only reservations and orders, and fills
			/// dic with one barcode per "critmod-taille" key. dic must already exist.
			/// </summary>
			public void LectureCommandes(Traitment Source, ProgressStats Stats)
			{
				List<string> noCdes = new List<string>();
				foreach (object champ in (object[])e.ChampsDeSelection)
				{
					noCdes.Add(Convert.ToString(champ));
				}
				// The selection fields are converted to strings and used as order numbers.
				ccs = CommandeClient.CreateFromNoCdesClient(Source, SGBDM.ListeConnexions, Parametre.CurrentUser.Params, noCdes.ToArray());

				List<CommandeClient> commandes = new List<CommandeClient>();
				List<string> critmods = new List<string>();
				List<string> tailles = new List<string>();
				foreach (CommandeClient commande in ccs)
				{
					if (commande.CdeClient == TypeCdeClient.Reservation || commande.CdeClient == TypeCdeClient.Commande)
					{
						commandes.Add(commande);
						foreach (LigneCommandeClient ligne in commande)
						{
							critmods.Add(ligne.Produit.NoCritmod);
							foreach (DetailLigneCommandeClient detail in ligne)
							{
								if (detail.Qte_restante > 0) tailles.Add(detail.Taille.NoLibTaille);
							}
						}
					}
				}
				ccs = commandes.ToArray();

				// With nothing to add, ccs is set to null so that the completion does nothing.
				if (ccs.Length == 0 || critmods.Count == 0 || tailles.Count == 0)
				{
					ccs = null;
				}
				else
				{
					// Filters sizes and critmods separately, so pairs that no order uses may come
					// back. They are harmless because lookups only use pairs built from the
					// orders. MIN(code) picks one barcode per pair.
					StringBuilder sql = new StringBuilder();
					sql.Append("SELECT DISTINCT MIN(c.code), cc.no_libtaille, cc.no_critmod ");
					sql.Append("FROM code AS c ");
					sql.Append("LEFT JOIN critcode AS cc ON(c.no_code = cc.no_code) ");
					sql.Append("WHERE ");
					sql.AppendFormat("cc.no_critmod IN({0}) AND ", StringSQL.GenerationIN(critmods));
					sql.AppendFormat("cc.no_libtaille IN({0}) ", StringSQL.GenerationIN(tailles));
					sql.Append("GROUP BY cc.no_critmod, cc.no_libtaille ");

					SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, sql.ToString());
					reader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
					{
						while (SqlDataResult.DataReader.Read())
						{
							Reader.CancelCheck();
							// The key is built as critmod-taille, the same format the completion
							// uses for its lookups.
							string cle = string.Format("{0}-{1}", SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(1));
							if (!dic.ContainsKey(cle)) dic.Add(cle, SqlDataResult.DataReader.GetString(0).Trim());
						}
					};
					reader.Execute(Source);
				}
			}

			/// <summary>
			/// For each order that is kept, adds every detail with a remaining quantity as a
			/// SortieCommandeClient article and links the order to the debit once.
			/// </summary>
			public void LectureCommandesComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					// A null ccs means there was nothing to add, so focus and display are left
					// unchanged.
					if (ccs == null) return;
					CommandeClient premiereAcceptee = null;
					foreach (CommandeClient commande in ccs)
					{
						// An order whose cancellation date is before the sale date is skipped
						// unless the user answers Yes. No is the default button.
						if (commande.Date_Annulation != DateTime.MinValue && commande.Date_Annulation < Parent.InfoVente.Date_Vte)
						{
							if (MessageBox.Show(Parent._FenetreVente.GetForm(), LoadPack.StringFormat("La {0} : {1} n'est plus valide.\nVoulez vous quand même l'accepter?", EnumDescription.ReturnDescription(commande.CdeClient).ToLower(), commande.CodeCdeFormated), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.No)
							{
								continue;
							}
						}

						// Only the first accepted order supplies the customer used below.
						if (premiereAcceptee == null) premiereAcceptee = commande;
						bool dejaLiee = false;
						foreach (TLigVteCdeCli ligneLiee in Parent._DebitEncours.LigVteCdeClis)
						{
							if (ligneLiee.No_Si_EntCdeCli == commande.NoCde)
							{
								dejaLiee = true;
								break;
							}
						}

						foreach (LigneCommandeClient ligne in commande)
						{
							foreach (DetailLigneCommandeClient detail in ligne)
							{
								if (detail.Qte_restante > 0)
								{
									string cle = string.Format("{0}-{1}", ligne.Produit.NoCritmod, detail.Taille.NoLibTaille);
									string codeBarre;
									// A size with no barcode in dic is skipped without a message.
									if (!dic.TryGetValue(cle, out codeBarre)) continue;
									Parent.AddArticle(ligne.Produit.NoCritmod, detail.Taille.NoLibTaille, codeBarre, qtStock.SortieCommandeClient, detail.Qte_restante, detail.Pvuttc, null, 1, TypeQuarantaine.Aucune);
								}
							}
						}

						// The link is added even if no article could be added for this order.
						if (!dejaLiee)
						{
							TLigVteCdeCli lien = new TLigVteCdeCli();
							lien.No_Si_EntCdeCli = commande.NoCde;
							lien.No_LigVte = Parent._DebitEncours.No_Interne;
							Parent._DebitEncours.LigVteCdeClis.Add(lien);
						}
					}
					// The customer comes from the first order accepted above, if any.
					string noMembre = premiereAcceptee != null ? premiereAcceptee.Client.NoMembre : "";
					// The customer is changed only when no customer is loaded or readable.
					if ((Parent.InfoVente.Membre == null || !Parent.InfoVente.Membre.ReadOk()) && noMembre != "") Parent.ChangeClient(noMembre);
					Parent._FenetreVente.ControlRecherche.Focus();
					Parent.AfficheDebit(Parent._DebitEncours);
				}
			}
		}

		/// <summary>
		/// Sends a replication instruction for the current service's store.
		/// </summary>
		private sealed class ContexteReplication
		{
			public Instruction Instruction;

			public void EnvoiInstruction(Traitment Source, ProgressStats Stats)
			{
				RepMessage reponse = SGBDM.SendToReplicateur(Source, Instruction, new string[] { SGBDM.Replicateur.CurrentService.NoMagasin });
				// Any answer other than Succeed is raised as a RepException carrying the reply.
				if (reponse.AnswerCode != RepAnswerStatus.Succeed)
				{
					throw new RepException(reponse);
				}
			}
		}

		private sealed partial class ContexteDebitsAttente
		{
			/// <summary>
			/// Fields shared by the waiting-debits step. CompleteEventHandler holds a completion
			/// callback with the same signature as the Complete methods above.
			/// </summary>
			public List<InfoDebit> listdebitAttente;
			public long count;
			public long controle;
			public Control Control;
			public ParameCaisse ParameCaisse;
			public Traitment.TraitmentCompleteEventHandler CompleteEventHandler;
		}
	}
}
