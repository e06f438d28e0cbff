/*
 * Runs the sales screen's database reads and device printing as progress treatments. Each class
 * holds its inputs and results in public fields that the caller fills before running it. Traitment
 * methods run SQL or printer calls through SQLDirectReader, and the End methods apply results to
 * the sales object only when Error is null. Codes read from the database have leading zeros and
 * surrounding spaces stripped, so the same code matches across queries. The print treatments reach
 * a FacturePrint_Traitment and lock its _MutexEdition around each device call, and several set the
 * first AutoResetEvent inside that lock before printing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GestionBase.ClassWrite;
using RepCommon;
using Port;
using RepGestionSQL;
using LienSGBDM;
using RepGestionBase;
using Filters;
using ExtractionWindow;
using ImpressionDirect;
using norteRo.Metier.Mouvement;
using System.Data.Common;

namespace Ventes
{
	public partial class OVentes : TelleLio.Lieur.IOVentes
	{
		private sealed partial class TFillObjetCodes_Traitment
		{
			/// <summary>
			/// Opens a reader on the connection list and, in its raw callback, runs every query on
			/// that reader's connection. It first fills listecode from querie. Then, only for a
			/// Cumul card whose advantage is SAPlusieurs, it fills listSA from the selector filters
			/// and then from the card-type amounts. Because the amounts pass runs second, it
			/// overwrites selector entries for the same code.
			/// </summary>
			public void Traitment(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
			{
				SQLDirectReader SqlDbReader = new SQLDirectReader(SGBDM.ListeConnexions);
				SqlDbReader.RawTraitement += delegate(SQLDirectReader Reader)
				{
					SQLDirectReader FillCodeReader = new SQLDirectReader(Reader.SQLConnection, querie);

					#region Remplissage des Codes
					FillCodeReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
					{
						while (SqlDataResult.DataReader.Read())
						{
							iReader.CancelCheck();
							// Normalises the code. "000123 " becomes "123 " after TrimStart('0')
							// and "123" after Trim. " 0012" stays "0012" because the leading space
							// stops TrimStart. "000" becomes "".
							listecode.Add(SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim());
						}
					};
					FillCodeReader.Execute(Reader);
					#endregion

					if (Carte.TypeCarte.OptionCarte.ActionCarte == torbeZo.TypeCarte.Cumul)
					{
						// The cast throws InvalidCastException if OptionCarte is not a TFidelite.
						torbeZo.TFidelite tFidelite = (torbeZo.TFidelite)Carte.TypeCarte.OptionCarte;

						if (tFidelite.Avantage == torbeZo.Avantage.SAPlusieurs)
						{
							#region Remplissage des SAprécédents pour les articles dans carte

							// A card type with no selectors skips this pass, so listSA gets only
							// amount entries.
							if (Carte.TypeCarte.Selecteurs.Count != 0)
							{
								FrontEndFilterComponent filterComponent = new FrontEndFilterComponent();

								// {0} is the critmod list, {1} is a constant second column holding
								// the selector's index, and {2} is that selector's SQL filter.
								string sqlFormat = "SELECT co.code, {1} FROM code AS co LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE cc.no_critmod IN ({0}) AND {2}";

								filterComponent.FilterQuery(string.Format(
									sqlFormat,
									ho.listeCrit,
									0, ""));

								string sqlQuery = "";

								int index = 0;

								// index grows for every selector, including exclusions and
								// selectors with an empty filter, so the tag is the selector's
								// position in Selecteurs. For [inclusion, exclusion, inclusion],
								// the two queries are tagged 0 and 2.
								foreach (GestionBase.ClassWrite.TSelecteur TSelecteur in Carte.TypeCarte.Selecteurs)
								{
									if (TSelecteur.Type != TypeSelecteur.EXCLUSION)
									{
										filterComponent.XMLFilter = TSelecteur.ParamSelecteur;
										string sqlFilter = filterComponent.SQLFilter;

										if (sqlFilter != "")
										{
											// UNION joins the per-selector queries. A code matched
											// by two selectors comes back as two rows with
											// different indexes, and the row read last sets its
											// entry.
											if (sqlQuery != "")
												sqlQuery += " UNION ";

											sqlQuery += string.Format(
												sqlFormat,
												ho.listeCrit,
												index,
												sqlFilter);
										}
									}
									index++;
								}

								SQLDirectReader curseur = new SQLDirectReader(Reader.SQLConnection, sqlQuery);

								curseur.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
								{
									while (SqlDataResult.DataReader.Read())
									{
										iReader.CancelCheck();
										OVentes.TypeSA sa = new OVentes.TypeSA();

										// type holds the selector position taken from column 1.
										sa.type = SqlDataResult.DataReader.GetInt32(1);
										string tmp_code = SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim();
										// Adds the code or replaces its entry, so the last row
										// read for a code wins.
										if (!listSA.ContainsKey(tmp_code))
											listSA.Add(tmp_code, sa);
										else
											listSA[tmp_code] = sa;
									}
								};
								// Runs only when at least one non-exclusion selector produced a
								// filter, so an empty SQL text is never executed.
								if (sqlQuery != "")
									curseur.Execute(Reader);
							}
							#endregion

							#region Remplissage des SAprécedents pour articles rabais
							// Reads the card-type amount per article of this shop for each code. A
							// null shop number becomes empty, and apostrophes are doubled so the
							// value stays inside its SQL quotes, e.g. "L'Ile" becomes "L''Ile".
							SQLDirectReader SACarte = new SQLDirectReader(Reader.SQLConnection, string.Format(
								"SELECT co.code, ct.montant FROM code AS co LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN article AS a ON(cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) LEFT JOIN critmodtypecarte AS ct ON(a.no_article = ct.no_article) WHERE cc.no_critmod IN ({0}) AND a.no_magasin = '{1}' AND no_typecarte = '{2}'",
								ho.listeCrit,
								(no_magasin ?? "").Replace("'", "''"),
								Carte.TypeCarte.No_Interne));

							SACarte.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
							{
								while (SqlDataResult.DataReader.Read())
								{
									iReader.CancelCheck();
									// Rows with a null amount are skipped, and so are amounts
									// equal to zero.
									if (!SqlDataResult.DataReader.IsDBNull(1))
									{
										OVentes.TypeSA sa = new OVentes.TypeSA();

										// -1 marks an amount entry, which keeps it apart from
										// selector entries, whose positions start at 0.
										sa.type = -1;
										sa.Donnee = SqlDataResult.DataReader.GetDecimal(1);

										if (sa.Donnee != 0)
										{

											string tmp_code = SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim();
											if (!listSA.ContainsKey(tmp_code))
												listSA.Add(tmp_code, sa);
											else
												listSA[tmp_code] = sa;
										}
									}
								}
							};
							SACarte.Execute(Reader);
							#endregion
						}
					}
				};
				// Execute runs the raw callback above. The data it returns is then copied back to
				// Source for the progress framework.
				SqlDbReader.Execute(Source);

				Source.ContextReturnData = SqlDbReader.ContextReturnData;
			}

			/// <summary>
			/// Only on success, passes the codes and the SA table with no sub-family list, then
			/// refreshes the HTML information. ExceptionHandled is left untouched.
			/// </summary>
			public void End(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					hp._ListeControleCarte(listecode, null, listSA);
					hp.InformationHtml();
				}
			}
		}

		/// <summary>
		/// Reads the sub-family list from querie and, on success, hands only that list to
		/// _ListeControleCarte.
		/// </summary>
		private sealed class TFillObjetSFam_Traitment
		{
			public ah _contexte;
			public string querie;
			public List<string> listeSFam;
			public OVentes _this;

			public void Traitment(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
			{
				SQLDirectReader SqlDbReader = new SQLDirectReader(SGBDM.ListeConnexions, querie);
				SqlDbReader.ContextData = Source.ContextData;
				SqlDbReader.DatasTraitment += delegate(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
				{
					// The list is recreated each time the callback runs. If the callback never
					// runs, listeSFam keeps whatever value it had before.
					listeSFam = new List<string>();
					while (SqlDataResult.DataReader.Read())
					{
						iReader.CancelCheck();
						listeSFam.Add(SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim());
					}
				};
				SqlDbReader.Execute(Source);
			}

			public void End(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					_this._ListeControleCarte(null, listeSFam, null);
					_this.InformationHtml();
				}
			}
		}

		/// <summary>
		/// Looks up the payment number for the payment type CodeReg, then adds the payment with
		/// montant and Pourcentage.
		/// </summary>
		private sealed class TAddReglement_Traitment
		{
			public string no_reglement;
			public OVentes _this;
			public decimal montant;
			public decimal Pourcentage;
			public string CodeReg;

			public void Traitment(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
			{
				// Null CodeReg becomes empty, and apostrophes are doubled inside the quoted value.
				SQLDirectReader SqlDbReader = new SQLDirectReader(SGBDM.ListeConnexions, string.Format("SELECT no_reglement FROM reglement WHERE type_reg = '{0}'", (CodeReg ?? "").Replace("'", "''")));
				SqlDbReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
					// When several payments share the type, the number from the last row read is
					// kept.
					while (SqlDataResult.DataReader.Read())
					{
						no_reglement = SqlDataResult.DataReader.GetString(0);
					}
				};
				SqlDbReader.Execute(Source);
			}

			/// <summary>
			/// AddReglement runs only when no error occurred and the found number differs from "".
			/// </summary>
			public void End(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					if (no_reglement != "")
					{
						_this.AddReglement(no_reglement, montant, Pourcentage);
					}
				}
			}
		}

		private sealed class N_Debit_Traitment
		{
			public GestionBase.ClassWrite.TLigVte ligvte;

			/// <summary>
			/// Reads at most one row. N_Debit takes column 0 of the first row, or "" when the
			/// result set is empty.
			/// </summary>
			public void Lecture(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
			{
				iReader.CancelCheck();
				if (SqlDataResult.DataReader.Read())
				{
					ligvte.N_Debit = SqlDataResult.DataReader.GetString(0);
				}
				else
				{
					ligvte.N_Debit = "";
				}
			}
		}

		private sealed class ListesCodes_Traitment
		{
			public N_Debit_Traitment _nDebit;
			public List<string> listeSFam;
			public List<string> listecode;

			/// <summary>
			/// Replaces listecode with the normalised codes of this result set.
			/// </summary>
			public void FillCodes(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
			{
				listecode = new List<string>();
				while (SqlDataResult.DataReader.Read())
				{
					iReader.CancelCheck();
					listecode.Add(SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim());
				}
			}

			/// <summary>
			/// Replaces listeSFam with the normalised sub-family codes, stripped the same way as
			/// the codes.
			/// </summary>
			public void FillSFam(SQLDirectReader iReader, SQLReaderResult SqlDataResult)
			{
				listeSFam = new List<string>();
				while (SqlDataResult.DataReader.Read())
				{
					iReader.CancelCheck();
					listeSFam.Add(SqlDataResult.DataReader.GetString(0).TrimStart('0').Trim());
				}
			}
		}

		private sealed class FacturePrint_Traitment
		{
			/// <summary>
			/// Lock object that the print treatments take around each printer, drawer or band call,
			/// so device output from parallel treatments never interleaves.
			/// </summary>
			public object _MutexEdition;

			public GestionBase.ClassWrite.TLigVte ligvte;

			/// <summary>
			/// Gets or creates the invoice number for the sale line and renders every report of
			/// that invoice into one formater. Returns null when no number comes back or the
			/// invoice has no reports.
			/// </summary>
			public VReport.Formaters.IPrintableFormater CreateFacturePrintFormater(RepGestionBase.ContexteMetier ctx)
			{
				string sFacture = MetierFacture.CreateOrReturnNoFacture(ctx, ligvte.No_Interne, null);
				if (sFacture != null)
				{
					CustomReports.CustomReport[] factureReport = MetierFacture.GetFacturesReports(ctx, new string[1] { sFacture }, null);
					if (factureReport != null && factureReport.Length > 0)
					{
						CustomReports.CustomReportFormater formater = new CustomReports.CustomReportFormater();
						foreach (CustomReports.CustomReport report in factureReport)
							report.RenderInto(ctx, formater, null);
						return formater;
					}
				}
				return null;
			}
		}

		private sealed class Print_Traitment
		{
			/// <summary>
			/// Keeps the eight bits 19 to 26 of ComportementReglement, which are compared whole
			/// against AV_Especes and Marque_Cheque, while AffTiroirCaisse is tested as a flag.
			/// </summary>
			private const int MasqueTypeReglement = 0x7F80000;

			public FacturePrint_Traitment _facturePrint;
			public Port.OptionVente optionVente;
			public int ticket;
			public List<string> listecarte;
			public OVentes _this;

			public void Traitment(DesignProgress.Traitment iSource, TemplateObjet.ProgressStats Stats)
			{
				SQLDirectReader SqlDbReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
				SqlDbReader.ContextData = iSource.ContextData;
				SqlDbReader.RawTraitement += delegate(SQLDirectReader Reader)
				{
					bool _isOpenTiroir = false;
					// Quarantined payments are ignored. Any other payment that is cash, a cheque
					// or carries the drawer flag asks for the drawer to open.
					foreach (GestionBase.ClassWrite.TModReg modreg in _facturePrint.ligvte.ModRegs)
					{
						if (modreg.Quarantaine == TypeQuarantaine.Quarantaine)
							continue;

						if (((int)modreg.Reglement.ComportementReglement & MasqueTypeReglement) == (int)ComportementReglement.AV_Especes
							|| ((int)modreg.Reglement.ComportementReglement & MasqueTypeReglement) == (int)ComportementReglement.Marque_Cheque
							|| (modreg.Reglement.ComportementReglement & ComportementReglement.AffTiroirCaisse) == ComportementReglement.AffTiroirCaisse)
						{
							_isOpenTiroir = true;
						}
					}

					// && binds before ||, so this reads (payment asks and OpenTiroirES) or
					// OpenTiroir. With OpenTiroir set, the drawer opens whatever the payments are.
					if (_isOpenTiroir && quaveZa.ParamVente.OptionVente.OpenTiroirES || quaveZa.ParamVente.OptionVente.OpenTiroir)
					{
						lock (_facturePrint._MutexEdition)
						{
							ParamIDirect.OptionIDirect.PortTiroir.OpenTiroir(Reader);
						}
					}

					// Ticket values 1, 3 and 4 always print the sale ticket, and 2 prints it only
					// when the sales window cannot produce an invoice. For any other value,
					// vouchers, defect messages and card labels are skipped too, but the band is
					// still printed.
					if (ticket == 1 || ticket == 3 || ticket == 4 || (ticket == 2 && !_this._FenetreVente.CanFacture))
					{
						lock (_facturePrint._MutexEdition)
						{
							ParamIDirect.OptionIDirect.PortTicket.PrintTicket(_facturePrint.ligvte, optionVente, Reader);
						}

						#region impression des bons
						TMembre membreBon = null;
						TBons tBons = null;
						// The first non-quarantined payment that emitted a voucher loads the
						// vouchers of the sale line, and break stops the search there. The card's
						// member is loaded at most once, and only when it reads correctly.
						foreach (GestionBase.ClassWrite.TModReg modreg in _facturePrint.ligvte.ModRegs)
						{
							if (modreg.Quarantaine == TypeQuarantaine.Quarantaine)
								continue;

							if (modreg.BonEmit != null)
							{
								if (_facturePrint.ligvte.Carte != null && membreBon == null && _facturePrint.ligvte.Carte.Membre.ReadOk())
								{
									membreBon = TMembre.CreateMembre(_facturePrint.ligvte.Carte.Membre.No_Interne, Reader);
								}

								tBons = TBons.CreateOnLigVte(_facturePrint.ligvte.No_Interne, Reader);
								break;
							}
						}

						// Vouchers attached directly to the line are merged into the same set, so
						// when both sources apply every voucher is printed.
						if (_facturePrint.ligvte.Bons.Count > 0)
						{
							if (_facturePrint.ligvte.Carte != null && membreBon == null && _facturePrint.ligvte.Carte.Membre.ReadOk())
							{
								membreBon = TMembre.CreateMembre(_facturePrint.ligvte.Carte.Membre.No_Interne, Reader);
							}

							if (tBons == null)
							{
								tBons = TBons.CreateOnNo_LigVte(_facturePrint.ligvte.No_Interne, Reader);
							}
							else
							{
								tBons.Add(TBons.CreateOnNo_LigVte(_facturePrint.ligvte.No_Interne, Reader));
							}
						}

						if (tBons != null)
						{
							foreach (GestionBase.ClassWrite.TBon tbon in tBons)
							{
								// The lock is taken once per voucher, so other treatments may
								// print between two vouchers.
								lock (_facturePrint._MutexEdition)
								{
									GestionVte.Bons.ListeBon.PrintBon(tbon, membreBon, optionVente, Reader);
								}
							}
						}
						#endregion

						foreach (TDetVte detvte in _facturePrint.ligvte.DetVtes)
						{
							// A defect message is printed for each defective detail line that has
							// a non-empty message.
							if (detvte.Defectueux && detvte.MessageDefectueux != "")
							{
								lock (_facturePrint._MutexEdition)
								{
									ParamIDirect.OptionIDirect.PortTicket.MessageDefectueur(detvte.MessageDefectueux, detvte.Code, Reader);
								}
							}
						}

						// Card labels print only when the label option is on. Null or empty card
						// numbers are skipped.
						if (ParamIDirect.OptionIDirect.EltronCarte)
						{
							if (listecarte != null)
							{
								foreach (string no_cp_carte in listecarte)
								{
									if (no_cp_carte != null && no_cp_carte != "")
									{
										lock (_facturePrint._MutexEdition)
										{
											ParamIDirect.OptionIDirect.PortEltronCarte.PrintEtiquetteCarteInterne(no_cp_carte, Reader);
										}
									}
								}
							}
						}
					}

					// Reprints the ticket as a duplicate: ticket 3 without prices, ticket 4 with
					// them. optionVente stays modified, so the band printed next also receives
					// Duplicata and SansPrix.
					if (ticket == 3 || ticket == 4)
					{
						optionVente.Duplicata = true;
						optionVente.SansPrix = ticket == 3;

						lock (_facturePrint._MutexEdition)
						{
							ParamIDirect.OptionIDirect.PortTicket.PrintTicket(_facturePrint.ligvte, optionVente, Reader);
						}
					}

					// The cash band is printed for every ticket value.
					lock (_facturePrint._MutexEdition)
					{
						ParamIDirect.OptionIDirect.PortBand.PrintBandeCaisse(_facturePrint.ligvte, optionVente, Reader);
					}
				};
				SqlDbReader.Execute(iSource);

				iSource.ContextReturnData = SqlDbReader.ContextReturnData;
			}
		}

		private sealed class DetVte_Context
		{
			public GestionBase.ClassWrite.TDetVte detvte;
		}

		private sealed class ImpressionService_Context
		{
			public GestionVteBis.TicketService.ImpressionService impressionservice;
		}

		private sealed class TicketService_Traitment
		{
			public ImpressionService_Context _impressionService;
			public DetVte_Context _detVte;
			public Print_Traitment _print;
			public FacturePrint_Traitment _facturePrint;
			public System.Threading.AutoResetEvent[] autoEvents;

			/// <summary>
			/// Sets the first event inside the lock, so the waiting thread wakes while this print
			/// still holds the mutex. Then it prints the service ticket for the detail's critmod,
			/// and a second copy when the printing service asks for a duplicate.
			/// </summary>
			public void Traitment(DesignProgress.Traitment ptraitment, TemplateObjet.ProgressStats Stats)
			{
				lock (_facturePrint._MutexEdition)
				{
					autoEvents[0].Set();

					ParamIDirect.OptionIDirect.PortTicket.TicketService(_print._this.InfoVente.MetierTicketServiceGestionVente.GetMetierTicketService(Convert.ToInt64(_detVte.detvte.No_Critmod)), _facturePrint.ligvte, _print.optionVente, ptraitment);
					if (_impressionService.impressionservice.GetDuplicata())
						ParamIDirect.OptionIDirect.PortTicket.TicketService(_print._this.InfoVente.MetierTicketServiceGestionVente.GetMetierTicketService(Convert.ToInt64(_detVte.detvte.No_Critmod)), _facturePrint.ligvte, _print.optionVente, ptraitment);
				}
			}
		}

		private sealed class ModReg_Context
		{
			public GestionBase.ClassWrite.TModReg modreg;
		}

		private sealed class PrintCheque_Traitment
		{
			public ModReg_Context _modReg;
			public Print_Traitment _print;
			public FacturePrint_Traitment _facturePrint;
			public System.Threading.AutoResetEvent[] autoEvents;
			public Port.OptionCheque optionCheque;

			/// <summary>
			/// Signals the waiting thread, then prints the cheque while holding the mutex.
			/// </summary>
			public void Traitment(DesignProgress.Traitment ptraitment, TemplateObjet.ProgressStats Stats)
			{
				lock (_facturePrint._MutexEdition)
				{
					autoEvents[0].Set();

					ParamIDirect.OptionIDirect.PortCheque.PrintCheque(optionCheque, ptraitment);
				}
			}
		}

		private sealed class TPrintCDBon_Traitment
		{
			public ModReg_Context _modReg;
			public Print_Traitment _print;
			public FacturePrint_Traitment _facturePrint;
			public System.Threading.AutoResetEvent[] autoEvents2;

			/// <summary>
			/// Signals autoEvents2, then prints the voucher for the payment and the sale line's
			/// card under the mutex.
			/// </summary>
			public void Traitment(DesignProgress.Traitment ptraitment, TemplateObjet.ProgressStats Stats)
			{
				lock (_facturePrint._MutexEdition)
				{
					autoEvents2[0].Set();

					ParamIDirect.OptionIDirect.PortTicket.PrintBonCD(_modReg.modreg, _print.optionVente, _facturePrint.ligvte.Carte, ptraitment);
				}
			}
		}

		private sealed class PrintTicketCarte_Traitment
		{
			public Print_Traitment _print;
			public FacturePrint_Traitment _facturePrint;
			public System.Threading.AutoResetEvent[] autoEvents2;

			/// <summary>
			/// Holds the mutex for the whole loop, so all prepaid card tickets print together. For
			/// each card number, the card is loaded on a fresh reader and then its ticket is
			/// printed.
			/// </summary>
			public void Traitment(DesignProgress.Traitment ptraitment, TemplateObjet.ProgressStats Stats2)
			{
				lock (_facturePrint._MutexEdition)
				{
					autoEvents2[0].Set();

					GestionBase.ClassWrite.TCP_Carte cp_carte = null;
					foreach (string no_cp_carte in _print.listecarte)
					{
						SQLDirectReader r = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
						r.RawTraitement += delegate(SQLDirectReader Reader) { cp_carte = TCP_Carte.CreateCP_Carte(no_cp_carte, Reader); };
						r.Execute(ptraitment);
						ParamIDirect.OptionIDirect.PortTicket.TicketCartePrePayer(cp_carte, _facturePrint.ligvte, _print.optionVente, ptraitment);
					}
				}
			}
		}

		private sealed class CodesCarte_Traitment
		{
			public List<long> liste;

			/// <summary>
			/// Appends column 0 of every row as a long to liste, which must be created before the
			/// read.
			/// </summary>
			public void Lecture(SQLDirectReader Reader2, SQLReaderResult SqlDataResult2)
			{
				while (SqlDataResult2.DataReader.Read())
				{
					liste.Add(SqlDataResult2.DataReader.GetInt64(0));
				}
			}
		}
	}
}
