/*
 * Edits one sales day, a row of entvte, together with its register float per currency, on top of a
 * RecordSQLObject base that drives loading, checking, saving and writing. Stored values arrive
 * through ReceiptSQLData, and CheckData validates them and sets _No_Magasin. In creation,
 * PrepareSaving first reads the store's currency. InstructionAdd or InstructionUpdate then call
 * _GesFond, which turns either the single float field (normal mode) or the per-currency grid
 * (advanced mode) into ChampsFondCaisse entries, and they add log instructions whose messages
 * WritingData prints after the write. While creating, a change of store, date or register
 * recomputes a suggested float from the previous day on a processing thread, sharing _DCalCul and
 * _CF_Calcul under locks. When the window closes with OK, OVentes is run for the saved day.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using logger;
using VegaControl;
using RepCommon;
using TemplateObjet;
using Listes;
using GestionBase;
using RepGestionBase.Replication;
using LienSGBDM;
using Browse;
using AvForm;
using LoadResources;
using RepGestionBase.Utilitaire.MessageLog;
using IOLicence;
using RepGestionBase.Utilitaire;
using Port;
using static evroBex.MetierVente;
using TemplateRecord;
using quaveZa;
using LienSGBDM.UIs;
using TelleLio;

namespace Ventes
{
	/// <summary>
	/// Record form for the entvte table; the base class calls the overrides below in turn (open,
	/// receive data, check, prepare, build instruction, write).
	/// </summary>
	public class ModifVente : RecordSQLObject
	{
		protected override string GetSQLTableName()
		{
			return "entvte";
		}

		protected override string GetTitleOnCreate()
		{
			return LoadResources.LoadPack.Translate( "Création d'une journée de ventes" );
		}
		
		protected override string GetTitleOnUpdate()
		{
			return LoadResources.LoadPack.Translate( "Mise à jour d'une journée de ventes" );
		}
		
		/// <summary>
		/// Returns a one-element array holding the store kept in _No_Magasin, which CheckData and
		/// SaveData refresh from vMag before saving.
		/// </summary>
		public override string[] No_Magasins
		{
			get
			{
				return new string[]{_No_Magasin};
			}
		}
		
		#region read Fond
		
		/// <summary>
		/// Inputs (store, date, register) wanted for the automatic float, written on the UI thread
		/// and read by browse1_AppelTraitement under a lock on this object.
		/// </summary>
		private _DonneeCalCul _DCalCul = new _DonneeCalCul();
		/// <summary>
		/// Inputs of the last automatic float computation, copied from _DCalCul at its start;
		/// ForceCalcul skips a reload when they still match.
		/// </summary>
		private _DonneeCalCul _CF_Calcul = new _DonneeCalCul();
		
		/// <summary>
		/// Float row number, currency name and currency number of the day in normal mode; loaded by
		/// ReceiptSQLData, or for a new day by reader_DatasReady.
		/// </summary>
		string _No_GestionCaisse = "";
		string _Monnaies = "";
		string _No_Monnaies = "";
		/// <summary>
		/// Float and date as loaded, kept so that _GesFond and InstructionUpdate can tell what the
		/// user changed.
		/// </summary>
		decimal _OldFondCaisse;
		DateTime _OldDate = DateTime.MinValue;
		/// <summary>
		/// Entries to write, rebuilt by _GesFond on each add or update; _SFondCaisse holds one
		/// entry per grid row, built after the grid is filled.
		/// </summary>
		List<ChampsFondCaisse> _FondCaisse = new List<ChampsFondCaisse>();
		List<ChampsFondCaisse> _SFondCaisse = new List<ChampsFondCaisse>();
		
		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation();
			
			// Date du jour
			vDate.Date = DateTime.Now;
			
			// Magasin par défaut
			vMag.Choix = SGBDM.Replicateur.CurrentToken.NoMagasin;

			// Register number also defaults from the current token; CheckData later requires it to
			// be between 0 and 9999.
			vCaisse.ValueInt = SGBDM.Replicateur.CurrentToken.CodeCaisse;
			
			// Both float lock buttons ask for the accept right and check the refuse right.
			vbVerrouFCA.Question 	= CSTRights.PouvoirFCAAccept;
			vbVerrouFCN.Question	= CSTRights.PouvoirFCAAccept;
			vbVerrouFCA.Droit 	= CSTRights.PouvoirFCARefus;
			vbVerrouFCN.Droit 	= CSTRights.PouvoirFCARefus;
			
			// A user holding both rights gets the two float locks fixed as checked and disabled,
			// so they cannot be toggled.
			if( SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.PouvoirFCAAccept,CSTRights.PouvoirFCARefus ) )
			{
				vbVerrouFCN.Verification = false;
				vbVerrouFCA.Verification = false;
				vbVerrouFCN.Checked = true;
				vbVerrouFCA.Checked = true;
				vbVerrouFCN.Enabled = false;
				vbVerrouFCA.Enabled = false;
			}
			
			// In creation the date lock is always fixed checked and disabled, whatever the user's
			// rights.
			vbVerrouDate.Verification = false;
			vbVerrouDate.Checked = true;
			vbVerrouDate.Enabled = false;

			// A Patient profile cannot change date, store or register, so the token defaults set
			// above stand.
			if( SGBDM.Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.Patient )
			{
				vDate.Enabled = false;
				vMag.Enabled = false;
				vCaisse.Enabled = false;
			}
			
			_Create = true;
		}
		/// <summary>
		/// SqlData is indexed by column: 1 date, 2 store, 3 register, 4 label, 5 float, 6 float
		/// row, 7 currency name, 8 currency number, 9 and 10 the closure flags.
		/// </summary>
		protected override void ReceiptSQLData(string[] SqlData)
		{
			base.ReceiptSQLData (SqlData);
			// An empty or null date keeps the date already in the control; either way it becomes
			// _OldDate.
			if(SqlData[1]!=null && SqlData[1]!="")
				vDate.Date = StringSQL.FromSQLDateTime(SqlData[1]);
			_OldDate = vDate.Date;
			
			vMag.Choix = SqlData[2];
			vCaisse.ValueInt = Convert.ToInt32(SqlData[3]);
			vLibelle.Text = SqlData[4];
			// A float that cannot be converted is shown as 0, and that 0 is then the reference
			// value for change detection.
			try
			{
				vFond_Caisse.Value = System.Convert.ToDecimal(SqlData[5]);
			}
			catch
			{
				vFond_Caisse.Value = 0;
			}
			_OldFondCaisse = vFond_Caisse.Value;
			_No_GestionCaisse = SqlData[6];
			_Monnaies = SqlData[7];
			_No_Monnaies = SqlData[8];
			
			_Cloture = Convert.ToBoolean( SqlData[9] );
			_FinDeJournee = Convert.ToBoolean(SqlData[10]);
			
			// Key fields and the single float field are locked for an existing day; only the label
			// and the advanced grid stay editable.
			vDate.Enabled = false;
			vMag.Enabled = false;
			vCaisse.Enabled = false;
			vFond_Caisse.Enabled = false;
		}
		/// <summary>
		/// Every failing check marks its control with a hot spot and the method keeps going, so all
		/// errors show at once; it returns false if any check failed.
		/// </summary>
		protected override bool CheckData()
		{
			bool Ok = true;

			if( !vMag.CheckMustExist( true ) )
			{
				new VCtrlHotSpot(vMag, 150994945 );
				Ok = false;
			}
			if( vCaisse.ValueInt < 0 || vCaisse.ValueInt > 9999 )
			{
				new VCtrlHotSpot(vCaisse, 150994945 );
				Ok = false;
			}
			if( vDate.Date <= Convert.ToDateTime("01/01/1800") )
			{
				new VCtrlHotSpot(vDate, 150994945 );
				Ok = false;
			}
			if( SGBDM.Replicateur.CurrentLicence.IsDisallowed(vDate.Date) )
			{
				new VCtrlHotSpot(vDate, 150995045 );
				Ok = false;
			}
			// VerificationCloture returning true rejects the save; on creation both closure flags
			// are still false.
			if( ListeVentes.VerificationCloture( _Cloture, _FinDeJournee, FindForm() ) ) Ok = false;

			// Copied here so that the store's currency can be read during PrepareSaving and
			// No_Magasins reports it.
			_No_Magasin = vMag.Choix;			
			
			return Ok;
		}
		
		/// <summary>
		/// Builds the insert of the day and its floats, then appends one log instruction per
		/// currency whose float is not zero.
		/// </summary>
		protected override RepGestionBase.Replication.Instruction InstructionAdd()
		{
			_GesFond();
			RepGestionBase.Replication.Instruction Instruction= GestionBase.Add.EntVte(vDate.Date,vMag.Choix,vCaisse.ValueInt,vLibelle.Text,_FondCaisse);

			// logApplicatif: ajout table gestioncaisse
			lock( _ListMsgLogin )
			{
				// _ListMsgLogin is rebuilt from scratch so WritingData only prints the floats of
				// this save.
				_ListMsgLogin.Clear();
				MsgLogin msg;
				InstInsToLog Insertlogap;
				foreach( ChampsFondCaisse CFondCaisse in _FondCaisse )
				{
					if( CFondCaisse.FondCaisse != 0 )
					{
						msg=null;
						// The log message is cloned from the lock button of the active entry mode,
						// advanced or normal, then filled with this float.
						if( vbAvancer1.Checked )
						{
							msg = vbVerrouFCA.MsgLogin.Clone() as MsgLogin;
						}
						else
						{
							msg = vbVerrouFCN.MsgLogin.Clone() as MsgLogin;
						}
						// A new day has no previous float, so the old value logged is 0.
						msg.Msg = new MsgLogin.MsgFondCaisse(CFondCaisse.FondCaisse,0,CFondCaisse.Monnaies);
						msg.Nofication = true;
						msg.Caisse = vCaisse.ValueInt;
						msg.Date = vDate.Date;
						msg.CodeMagasin = Convert.ToInt32(vMag.Donnees[0]);
	
						// The log row is stamped with today's date and the token's store and
						// register, while its time field uses UTC.
						Insertlogap = new InstInsToLog( DateTime.Today,
						                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin,
						                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse,
						                               	                    TypeLogApplicatif.msg,
						                               	                    new RepGestionBase.Replication.Field("Datetime",StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
						                               	                    new RepGestionBase.Replication.Field("type",((int)TypeLogLog.Applicatif).ToString()),
						                               	                    new RepGestionBase.Replication.Field("TypeMessage",((int)TypeMessageLog.HTML).ToString()),
						                               	                    new RepGestionBase.Replication.Field("Message",new MsgSerialliseur(msg).ToXml())
															   );
						Instruction.Instructions.Add(Insertlogap);
						//FinLogApplicatif
						_ListMsgLogin.Add(msg);
					}
				}
			}
			return Instruction;
		}
		/// <summary>
		/// Builds the update of the day, then logs a date change and each changed float that
		/// already had a row.
		/// </summary>
		protected override RepGestionBase.Replication.Instruction InstructionUpdate(string reference)
		{
			_GesFond();
			RepGestionBase.Replication.Instruction Instruction= GestionBase.Update.EntVte(reference,vDate.Date,vMag.Choix,vCaisse.ValueInt,vLibelle.Text,_FondCaisse);

			// logApplicatif: modification d'entvte ou gestioncaisse
			if(_OldDate!=vDate.Date)
			{
				// The date lock's own message is filled in place, not cloned, and it is not added
				// to _ListMsgLogin, so it is logged but never printed.
				vbVerrouDate.MsgLogin.Msg=new MsgLogin.MsgDateVte(vDate.Date,_OldDate);
				vbVerrouDate.MsgLogin.Nofication=true;
				vbVerrouDate.MsgLogin.Caisse=vCaisse.ValueInt;
				vbVerrouDate.MsgLogin.Date=vDate.Date;
				vbVerrouDate.MsgLogin.CodeMagasin=Convert.ToInt32(vMag.Donnees[0]);
				
				InstInsToLog InsertLogAp=new InstInsToLog( DateTime.Today,
					                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin,
					                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse,
					                               	                    TypeLogApplicatif.msg,
					                               	                    new RepGestionBase.Replication.Field("Datetime",StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
					                               	                    new RepGestionBase.Replication.Field("type",((int)TypeLogLog.Applicatif).ToString()),
					                               	                    new RepGestionBase.Replication.Field("TypeMessage",((int)TypeMessageLog.HTML).ToString()),
					                               	                    new RepGestionBase.Replication.Field("Message",new MsgSerialliseur(vbVerrouDate.MsgLogin).ToXml())
														   );

				Instruction.Instructions.Add(InsertLogAp);
			}
			lock( _ListMsgLogin )
			{
				_ListMsgLogin.Clear();
				foreach( ChampsFondCaisse CFondCaisse in _FondCaisse )
				{
					// Only currencies that already had a float row are logged here; a float added
					// for a new currency during an update is written but neither logged nor
					// printed.
					if( CFondCaisse.No_GestionCaisse != null && CFondCaisse.No_GestionCaisse != "" )
					{
						// Example: a row that was 100 and is now 120 logs new 120 and old 100; at
						// 100 again it logs nothing.
						if( CFondCaisse.OldFondCaisse != CFondCaisse.FondCaisse )
						{
							MsgLogin msg;
							if( vbAvancer1.Checked )
							{
								msg = vbVerrouFCA.MsgLogin.Clone() as MsgLogin;
							}
							else
							{
								msg = vbVerrouFCN.MsgLogin.Clone() as MsgLogin;
							}
							msg.Msg = new MsgLogin.MsgFondCaisse(CFondCaisse.FondCaisse,CFondCaisse.OldFondCaisse,CFondCaisse.Monnaies);
							msg.Nofication = true;
							msg.Caisse = vCaisse.ValueInt;
							msg.Date = vDate.Date;
							msg.CodeMagasin = Convert.ToInt32(vMag.Donnees[0]);
							InstInsToLog InsertLogAp=new InstInsToLog( DateTime.Today,
								                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin,
								                               	                    LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse,
								                               	                    TypeLogApplicatif.msg,
								                               	                    new RepGestionBase.Replication.Field("Datetime",StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
								                               	                    new RepGestionBase.Replication.Field("type",((int)TypeLogLog.Applicatif).ToString()),
								                               	                    new RepGestionBase.Replication.Field("TypeMessage",((int)TypeMessageLog.HTML).ToString()),
								                               	                    new RepGestionBase.Replication.Field("Message",new MsgSerialliseur(msg).ToXml())
																   );
							Instruction.Instructions.Add(InsertLogAp);
							_ListMsgLogin.Add(msg);
						}
					}
				}
			}
			return Instruction;
		}
		protected override RepGestionBase.Replication.Instruction InstructionDelete(string reference,string Quarantaine)
		{
			return GestionBase.Delete.EntVte(reference, Quarantaine);
		}

		#endregion
		/// <summary>
		/// Owner of the hosting form, taken when the container is shown and passed to OVentes as
		/// its parent.
		/// </summary>
		Form _Form = null;
		List<RepGestionBase.Utilitaire.MessageLog.MsgLogin> _ListMsgLogin=new List<RepGestionBase.Utilitaire.MessageLog.MsgLogin>();
		string _No_Magasin = "";
		bool _Create = false;
		bool _Cloture = false;
		bool _FinDeJournee = false;
		/// <summary>
		/// Set when opening the sales window throws, so a later close event does not try again.
		/// </summary>
		bool _CloseAfterError = false;
		
		#region Constructeur
		public ModifVente()
		{
			InitializeComponent();
			browse1.ControlSaisies.Add(new AvTextBox.AvRControlMonetaire());
			browse1.AppelTraitement += new PAppelTraitement(browse1_AppelTraitement);
			AutoFormat.ForceFormat(browseColumnHeader2, FormatHeaderType.Monetaire , "m");
			// A day saved closes its window with OK: FormClosed then opens its sales (AutoVente too).
			AfterEnregistrement += delegate { if (FindForm() != null) FindForm().DialogResult = DialogResult.OK; };
		}
		#endregion
		#region override de l'utilisateur
		/// <summary>
		/// Hooks the close event on the hosting form, which exists only once the container is
		/// shown, and fills the grid right away if advanced mode is already on.
		/// </summary>
		void ModifVente_ContainerShown(object sender, EventArgs e)
		{
			_Form = FindForm().Owner;
			FindForm().FormClosed += new FormClosedEventHandler(ModifVente_FormClosed);
			
			if(vbAvancer1.Checked)
			{
				_LectureFondCaisses();
			}
		}
		/// <summary>
		/// Runs once the window closes; it does nothing after an earlier failure or when the result
		/// is not OK.
		/// </summary>
		void ModifVente_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(_CloseAfterError) return;
			VForm FormOwner=(VForm)FindForm();
			if(FormOwner==null || FormOwner.DialogResult!=DialogResult.OK) return;
			
			try
			{
				if(_Reference!=null && (_Reference as string)!="")
				{
					// _Journee is created once, so only the first close with OK runs OVentes.
					if(_Journee==null)
					{
						_Journee=new OVentes();
						// When updating from a list, the day's date, store code, store and
						// register come from the selected list row (custom data 2, 5, 3, 4) rather
						// than from the controls.
						if(_Browse!=null && _Browse.SelectValide() && !_Create)
						{
							if(_Browse.TreeColumn==null)
							{
								_Journee.Run(Convert.ToString(_Reference),_Form,(DateTime)_Browse.GetCustomData(2),Convert.ToInt32(_Browse.GetCustomData(5)),Convert.ToString(_Browse.GetCustomData(3)),Convert.ToInt32(_Browse.GetCustomData(4)),_Browse);
							}
							else
							{
								// In a tree list, the selection may be a group row; the loop walks
								// down from it to the first row at absolute level 3 and gives up
								// at the end of the list. Example: selected index 4 at level 1,
								// item 6 at level 3, so item 6 supplies the data.
								BListViewItem Item=_Browse.Items[_Browse.Selected];
								int i=_Browse.Selected;
								while(Item.NiveauAbs!=3)
								{
									i++;
									if(i<_Browse.Items.Count)
									{
										Item=_Browse.Items[i];
									}
									else break;
								}
								if(Item.NiveauAbs==3)
								{
									_Journee.Run(Convert.ToString(_Reference),_Form,(DateTime)_Browse.GetCustomData(Item,2),Convert.ToInt32(_Browse.GetCustomData(Item,5)),Convert.ToString(_Browse.GetCustomData(Item,3)),Convert.ToInt32(_Browse.GetCustomData(Item,4)),_Browse);
								}
							}
						}
						else
						{
							// A new day, or one opened without a list, uses the values in the form
							// controls.
							_Journee.Run(Convert.ToString(_Reference),_Form,vDate.Date,Convert.ToInt32(vMag.Donnees[0]),vMag.Choix,vCaisse.ValueInt,_Browse);
						}
					}
				}
				else if(_Browse==null && !_Close1 && !_Form.IsDisposed)
				{
					_Close1=true;
				}
			}
			catch(Exception exp)
			{
				logger.ULog.AppLog.Error(exp);
				_CloseAfterError=true;
			}
		}
		/// <summary>
		/// Keeps the list that opened this form; a null context leaves any earlier list in place.
		/// </summary>
		public override void SetBrowseContext( object Data )
		{
			if( Data != null ) _Browse = (Browse.Browse)Data;
		}
		/// <summary>
		/// Refills the grid with every currency, joined to the float rows of this day only. A new
		/// day has no reference, so "0" is put in the join instead.
		/// </summary>
		void _LectureFondCaisses()
		{
			string noEntvte="0";
			if((string)_Reference!="")
				noEntvte=(string)_Reference;
			browse1.SqlAddTable=string.Format("monnaies AS m LEFT JOIN gestioncaisse AS g ON(m.no_monnaies = g.no_monnaies AND g.no_entvte = '{0}')",_EchapSQL(noEntvte));
			browse1.GeneListe();
		}
		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal, for example a'b becomes a''b;
		/// null stays null.
		/// </summary>
		static string _EchapSQL(string valeur)
		{
			return valeur==null ? null : valeur.Replace("'","''");
		}
		/// <summary>
		/// Turns the entry of the active mode into the list of floats to write; the list may end up
		/// empty, and then no float is written.
		/// </summary>
		void _GesFond()
		{
			_FondCaisse.Clear();
			if(vbAvancer1.Checked==false)
			{
				// In normal mode one entry is made when the value changed or no float row exists
				// yet. Example: loaded 100 with a row, still 100, so nothing is written.
				if(vFond_Caisse.Value!=_OldFondCaisse || _No_GestionCaisse==null || _No_GestionCaisse=="")
				{
					ChampsFondCaisse ChpFondCaisse=new ChampsFondCaisse();
					ChpFondCaisse.FondCaisse=vFond_Caisse.Value;
					ChpFondCaisse.Monnaies=_Monnaies;
					ChpFondCaisse.No_GestionCaisse=_No_GestionCaisse;
					ChpFondCaisse.No_Monnaies=_No_Monnaies;
					ChpFondCaisse.OldFondCaisse=_OldFondCaisse;
					_FondCaisse.Add(ChpFondCaisse);
				}
			}
			else
			{
				ChampsFondCaisse ChpFondCaisse;
				// In advanced mode every grid currency starts in the list, and the amount typed in
				// each row is then copied into the entry built for it in
				// browse1_ApresConstructionListe.
				_FondCaisse.AddRange(_SFondCaisse);
				foreach(BListViewItem Item in browse1.Items)
				{
					ChpFondCaisse=(ChampsFondCaisse)Item.data[0].Tag;
					ChpFondCaisse.FondCaisse=Convert.ToDecimal(((object[])Item.data[1].Donnees)[0]);
					// Entries are dropped when an existing row is unchanged, or when no row exists
					// and the amount is 0, so only real changes and non-zero new floats are
					// written.
					if(ChpFondCaisse.No_GestionCaisse!=null  && ChpFondCaisse.No_GestionCaisse!="")
					{
						if(ChpFondCaisse.FondCaisse==ChpFondCaisse.OldFondCaisse)
						{
							_FondCaisse.Remove(ChpFondCaisse);
						}
					}
					else
					{
						if(ChpFondCaisse.FondCaisse==0)
						{
							_FondCaisse.Remove(ChpFondCaisse);
						}
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Runs after the grid is filled: it builds one entry per row from cells 0 (currency name),
		/// 1 (amount), 2 (currency number) and 4 (float row), keeping the loaded amount as the old
		/// value and storing the entry in the row's tag.
		/// </summary>
		void browse1_ApresConstructionListe(object sender, EventBrowseArgs e)
		{

			_SFondCaisse.Clear();
			ChampsFondCaisse ChpFondCaisse;
			foreach(BListViewItem Item in browse1.Items)
			{
				ChpFondCaisse=new ChampsFondCaisse();
				ChpFondCaisse.FondCaisse=Convert.ToDecimal(((object[])Item.data[1].Donnees)[0]);
				ChpFondCaisse.Monnaies=Item.data[0].Text;
				ChpFondCaisse.No_GestionCaisse=Item.data[4].Text;
				ChpFondCaisse.No_Monnaies=Item.data[2].Text;
				ChpFondCaisse.OldFondCaisse=Convert.ToDecimal(((object[])Item.data[1].Donnees)[0]);
				Item.data[0].Tag=ChpFondCaisse;
				_SFondCaisse.Add(ChpFondCaisse);
			}
		}
		/// <summary>
		/// The store is copied before the base save so that No_Magasins matches the control at that
		/// point.
		/// </summary>
		public override void SaveData()
		{
			_No_Magasin=vMag.Choix;
			base.SaveData();
		}
		
		bool _Close1 = false;

		/// <summary>
		/// In creation the currency of the store chosen (set by CheckData) is read before the day
		/// and its float are written.
		/// </summary>
		protected override object PrepareSaving(ref bool Cancel)
		{
			if( IsInCreation )
			{
				using( ProgressTraitment t = new ProgressTraitment() )
				{
					t.TraitmentProc += ThreadLecture_TraitmentProc;
					t.Execute(null);
				}
			}
			return base.PrepareSaving(ref Cancel);
		}
		
		protected override void ThreadLecture_TraitmentProc(DesignProgress.Traitment Source, ProgressStats Stats)
		{
			// With no store chosen yet (window opening) there is nothing to read: the read runs again
			// when the day is saved (PrepareSaving).
			if( IsInCreation && _No_Magasin != "" )
			{
				// Reads the store's currency; reader_DatasReady keeps the first row and throws
				// when the store gives none.
				SQLReader reader = new SQLReader( String.Format("SELECT mo.nom, mo.no_monnaies FROM magasin AS m LEFT JOIN monnaies AS mo ON(mo.no_monnaies = m.no_monnaies) WHERE m.no_magasin = '{0}'",_EchapSQL(_No_Magasin)) );
				reader.DatasReady += new SQLReader.DataReadyEventHandler(reader_DatasReady);
				reader.Execute(Source);
			}
		}
		/// <summary>
		/// Fills _Monnaies and _No_Monnaies, which _GesFond puts on the new day's float in normal
		/// mode.
		/// </summary>
		private void reader_DatasReady( SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			if(!SqlDataResult.DataReader.Read()) throw new UEG_Exception(16777279);
			Reader.CancelCheck();
			_Monnaies = SqlDataResult.DataReader.GetString(0);
			_No_Monnaies = SqlDataResult.DataReader.GetString(1);
		}
		#region gestion fond de caisse automatique
		
		/// <summary>
		/// Sales window opened on close; it stays null until the first close with OK.
		/// </summary>
		OVentes _Journee=null;
		
		/// <summary>
		/// List that opened this form, set by SetBrowseContext; null when the form was opened
		/// without one.
		/// </summary>
		Browse.Browse _Browse=null;
		
		/// <summary>
		/// Grid processing handler: when creating with float management or float identity on, it
		/// suggests each currency's float from the register's previous day and sets the single
		/// float field to the store currency's value.
		/// </summary>
		private void browse1_AppelTraitement(DesignProgress.Traitment Source, ProgressStats Stats, ref Listes.BListViewItem IndexDeSelection, Listes.BListViewItemCollection Items)
		{
			if(IsInCreation && (ParamVente.OptionVente.GestionFondCaisse || ParamVente.OptionVente.IdentFondCaisse))
			{
				string mag;
				DateTime date;
				int caisse;
				// Takes the wanted inputs and records them as being computed, in the same lock
				// order as ForceCalcul (_DCalCul, then _CF_Calcul).
				lock(_DCalCul)
				{
					mag=_DCalCul.No_Magasin;
					date=_DCalCul.Date;
					caisse=_DCalCul.Caisse;
					lock(_CF_Calcul)
					{
						_CF_Calcul.No_Magasin=mag;
						_CF_Calcul.Date=date;
						_CF_Calcul.Caisse=caisse;
					}
				}
				if(mag=="") return;
				// Finds the latest day strictly before the chosen date for the same store and
				// register, with the store's currency.
				SQLReader reader=new SQLReader(string.Format("SELECT e.no_entvte, m.no_monnaies FROM entvte AS e LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) WHERE e.no_magasin = '{0}' AND e.caisse = '{1}' AND e.date_vte IN (SELECT MAX(ee.date_vte) FROM entvte AS ee WHERE ee.no_magasin = '{0}' AND ee.caisse = '{1}' AND ee.date_vte < '{2}')",_EchapSQL(mag),caisse,StringSQL.FormatSQLDate(date)));
				reader.DatasTraitment+=new SQLReader.DataTraitmentEventHandler(readEntvte_DatasTraitment);
				reader.Execute(Source);
				
				string noEntve=Convert.ToString(reader.ContextReturnData);
				// No earlier day gives a float of 0; the field is set through Invoke on the main
				// window because this runs on the processing thread.
				if(noEntve=="")
				{
					AvForm.WindowsManager.Manager.MainWindow.Invoke(new PModifFond(_ModifFond),new object[]{new decimal(0)});
					return;
				}
				string noMonnaies=Convert.ToString(reader.ContextData);
				// Three queries, joined by UNION, total the earlier day's payments per currency:
				// by the store currency, by the store's second currency (0 when it has none), and
				// by the payment method's own currency; each query selects its own payments with
				// the flag masks shown.
				string sqlModreg = string.Format("SELECT SUM(mr.rg), m.no_monnaies FROM modreg AS mr LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) LEFT JOIN entvte AS e ON(l.no_entvte = e.no_entvte) LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) WHERE e.no_entvte = '{0}' AND r.flag & {2} = '{1}' GROUP BY m.no_monnaies",_EchapSQL(noEntve),2097152,133693440);
				string sqlModreg2="SELECT SUM(mr.valeurdevise), COALESCE(m.no_double_monnaie,0) FROM modreg AS mr LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) LEFT JOIN entvte AS e ON(l.no_entvte = e.no_entvte) LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) WHERE e.no_entvte = '{0}' AND r.flag & {1} <> 0 AND (r.flag & {4} = '{2}' OR r.flag & {4} = '{3}') GROUP BY COALESCE(m.no_double_monnaie,0)";
				string sqlReglement = string.Format(sqlModreg2,_EchapSQL(noEntve),256,3145728,2621440,133693440);
				string sqlReglement2 = string.Format("SELECT SUM(mr.valeurdevise), r.no_monnaies FROM modreg AS mr LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) WHERE l.no_entvte = '{0}' AND r.no_monnaies IS NOT NULL GROUP BY r.no_monnaies",_EchapSQL(noEntve));
				SQLReader reader2=new SQLReader(string.Format("{0} UNION {1} UNION {2}",sqlModreg,sqlReglement,sqlReglement2));

				reader2.DatasTraitment+=new SQLReader.DataTraitmentEventHandler(readReglement_DatasTraitment);
				reader2.Execute(Source);
				Dictionary<string, decimal> dReg=(Dictionary<string, decimal>)reader2.ContextReturnData;
				
				// Reads the earlier day's float and bank deposit per currency; currencies without
				// a float row come back null and are skipped by readFond_DatasTraitment.
				SQLReader reader0=new SQLReader(string.Format("SELECT COALESCE(g.fondcaisse, 0), COALESCE(g.remiseespece, 0), g.no_monnaies FROM entvte AS e LEFT JOIN gestioncaisse AS g ON(e.no_entvte = g.no_entvte) WHERE e.no_magasin = '{0}' AND e.caisse = '{1}' AND e.date_vte IN (SELECT MAX(ee.date_vte) FROM entvte AS ee WHERE ee.no_magasin = '{0}' AND ee.caisse = '{1}' AND ee.date_vte < '{2}')",_EchapSQL(mag),caisse,StringSQL.FormatSQLDate(date)));
				reader0.DatasTraitment+=new SQLReader.DataTraitmentEventHandler(readFond_DatasTraitment);
				reader0.Execute(Source);
				Dictionary<string,_FondRemise> dFondCaisse=(Dictionary<string,_FondRemise>)reader0.ContextReturnData;

				// A currency with a float but no payments starts at 0. With float management,
				// payments 200 + float 150 - deposit 100 = 250; with float identity the previous
				// float of 150 replaces the total.
				foreach (string keyMonnaies in dFondCaisse.Keys)
				{
					if(!dReg.ContainsKey(keyMonnaies))
					{
						dReg.Add(keyMonnaies,0);
					}
					_FondRemise fr=dFondCaisse[keyMonnaies];
					if(ParamVente.OptionVente.GestionFondCaisse)
					{
						dReg[keyMonnaies]+=(fr.FondCaisse-fr.RemiseBanque);
					}
					else if(ParamVente.OptionVente.IdentFondCaisse)
					{
						dReg[keyMonnaies]=fr.FondCaisse;
					}
				}
				// Grid rows are matched on the currency number in cell 2, and a negative result is
				// shown as 0.
				foreach(BListViewItem Item in Items)
				{
					if(dReg.ContainsKey(Item.data[2].Text))
					{
						((object[])Item.data[1].Donnees)[0]=dReg[Item.data[2].Text];
						if(Convert.ToDecimal(((object[])Item.data[1].Donnees)[0])<0)((object[])Item.data[1].Donnees)[0]=0m;
					}
				}
				// The single float field changes only when the store's currency has a value;
				// otherwise it keeps what it had.
				if(dReg.ContainsKey(noMonnaies))
				{
					AvForm.WindowsManager.Manager.MainWindow.Invoke(new PModifFond(_ModifFond),new object[]{dReg[noMonnaies]});
				}
			}
		}
		private void _ModifFond(decimal NewFond)
		{
			vFond_Caisse.Value=NewFond;
		}
		
		/// <summary>
		/// Builds a map from currency number to float and deposit; a currency that appears twice
		/// throws with the query text.
		/// </summary>
		private void readFond_DatasTraitment(SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			Dictionary<string,_FondRemise> d=new Dictionary<string,_FondRemise>();
			Reader.ContextReturnData=d;
			
			while(SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();
				if(!SqlDataResult.DataReader.IsDBNull(2))
				{
					string nomonnaies=SqlDataResult.DataReader.GetString(2);
					if(d.ContainsKey(nomonnaies))
					{
						throw new UEG_Exception(16777280,SqlDataResult.Query);
					}
					d.Add(nomonnaies,new _FondRemise(SqlDataResult.DataReader.GetDecimal(0),SqlDataResult.DataReader.GetDecimal(1)));
				}
			}
		}
		/// <summary>
		/// Adds up the amount of each currency over all result rows, so totals from the three
		/// unioned queries for one currency are merged.
		/// </summary>
		private void readReglement_DatasTraitment(SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			Dictionary<string,decimal> d=new Dictionary<string,decimal>();
			Reader.ContextReturnData=d;
			while(SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();
				string nomonnaies=SqlDataResult.DataReader.GetString(1);
				if(d.ContainsKey(nomonnaies))
				{
					d[nomonnaies]+=SqlDataResult.DataReader.GetDecimal(0);
				}
				else
				{
					d.Add(nomonnaies,SqlDataResult.DataReader.GetDecimal(0));
				}
			}
		}

		/// <summary>
		/// Returns the earlier day number in ContextReturnData and its currency in ContextData, or
		/// an empty string when there is no earlier day.
		/// </summary>
		private void readEntvte_DatasTraitment(SQLReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult)
		{
			if(!SqlDataResult.DataReader.Read())
			{
				Reader.ContextReturnData="";
			}
			else
			{
				Reader.CancelCheck();
				Reader.ContextReturnData=SqlDataResult.DataReader.GetString(0);
				Reader.ContextData=SqlDataResult.DataReader.GetString(1);
			}
		}

		/// <summary>
		/// Float and bank deposit of one currency on the earlier day.
		/// </summary>
		private class _FondRemise
		{
			public decimal FondCaisse;
			public decimal RemiseBanque;
			public _FondRemise(decimal FondCaisse,decimal RemiseBanque)
			{
				this.FondCaisse=FondCaisse;
				this.RemiseBanque=RemiseBanque;
			}
		}
		/// <summary>
		/// Store, date and register that a float computation depends on.
		/// </summary>
		private class _DonneeCalCul
		{
			public string No_Magasin="";
			public DateTime Date=DateTime.MinValue;
			public int Caisse=0;
			public _DonneeCalCul()
			{
				
			}
			public _DonneeCalCul(string No_Magasin,DateTime Date,int Caisse)
			{
				this.No_Magasin=No_Magasin;
				this.Date=Date;
				this.Caisse=Caisse;
			}
		}
		delegate void PModifFond(decimal NewFond);
		#endregion
		#region Auto récupération du fond de caisse
		/// <summary>
		/// Before each grid build the wanted inputs are refreshed from the controls, so the
		/// processing handler sees the current values.
		/// </summary>
		void browse1_EventAvantGesliste(object sender, EventArgs e)
		{
			lock(_DCalCul)
			{
				_DCalCul.No_Magasin=vMag.Choix;
				_DCalCul.Date=vDate.Date;
				_DCalCul.Caisse=vCaisse.ValueInt;
			}
		}
		void vCaisse_DataChanged(object sender, EventArgs e)
		{
			ForceCalcul();
		}
		
		void vDate_DataChanged(object sender, EventArgs e)
		{
			ForceCalcul();
		}
		/// <summary>
		/// Reloads the grid for a new day when store, date or register differ from those last
		/// computed; the date is compared without the time.
		/// </summary>
		void ForceCalcul()
		{
			if(!IsInCreation || (!ParamVente.OptionVente.GestionFondCaisse && !ParamVente.OptionVente.IdentFondCaisse)) return;
			
			lock(_DCalCul)
			{
				_DCalCul.No_Magasin=vMag.Choix;
				_DCalCul.Date=vDate.Date;
				_DCalCul.Caisse=vCaisse.ValueInt;
			}
			lock(_DCalCul)
			{
				lock(_CF_Calcul)
				{
					if(_CF_Calcul.Caisse==_DCalCul.Caisse &&
					   _CF_Calcul.Date.Date==_DCalCul.Date.Date &&
					   _CF_Calcul.No_Magasin==_DCalCul.No_Magasin)
					{
						return;
					}
				}
			}
			// With no store there is nothing to compute, so the grid is not reloaded.
			if(_DCalCul.No_Magasin=="") return;
			_LectureFondCaisses();
		}
		void vMag_DataValidated(object sender, EventArgs e)
		{
			ForceCalcul();
		}
		#endregion
		/// <summary>
		/// After the base write, prints one float receipt per message collected by InstructionAdd
		/// or InstructionUpdate; each of them holds a float message, so the cast holds.
		/// </summary>
		protected override void WritingData(DesignProgress.Traitment WritingTraitment,object Data)
		{
			base.WritingData(WritingTraitment, Data);
			lock(_ListMsgLogin)
			{
				foreach(MsgLogin Msg in _ListMsgLogin)
				{
					Port.OptionVente om=new Port.OptionVente();
					om.Caisse=Msg.Caisse;
					om.Code_Magasin=Msg.CodeMagasin;
					om.Date_Vte=Msg.Date;
					
					MsgLogin.MsgFondCaisse msgFond=(MsgLogin.MsgFondCaisse)Msg.Msg;
					
					// structure d'impression
					UMsgLogFondCaisse fondCaisse = new UMsgLogFondCaisse(Msg.Date,Msg.CodeMagasin,Msg.Caisse,true,msgFond.NewFondCaisse,msgFond.OldFondCaisse,msgFond.Monnaies);
					
					// impression
					ImpressionDirect.ParamIDirect.OptionIDirect.PortBand.PrintFondCaisse(fondCaisse, WritingTraitment);
				}
			}
		}

		#region Code généré par le Concepteur Windows Form
		private VegaControl.VGroupBox vGroupBox1;
		private VegaControl.VLabel vLabel3;
		private VegaControl.VLabel vLabel2;
		private LienSGBDM.UIs.SchemaNumericUpDown vCaisse;
		private AvTextBox.AvRechFile vMag;
		private AvForm.AvDate vDate;
		private VegaControl.VLabel vLabel4;
		
		private LienSGBDM.UIs.SchemaNumericUpDown vFond_Caisse;
		private VegaControl.VGroupBox vGroupAvancer;
		private Browse.Browse browse1;
		private Browse.BrowseColumnHeader browseColumnHeader1;
		private Browse.BrowseColumnHeader browseColumnHeader2;
		private VegaControl.VPanel vPNormal;
		private VegaControl.VPanel vPAvance;
		private VegaControl.VPanel vPanel1;
		private LanveTo.VBAvancer vbAvancer1;
		private VegaControl.VLabel vLabel6;
		private LienSGBDM.UIs.FileSchema fileGestionCaisse;
		private LanveTo.VBVerrou vbVerrouFCN;
		private LanveTo.VBVerrou vbVerrouFCA;
		private LanveTo.VBVerrou vbVerrouDate;
		private VegaControl.VLabel vLabel5;
		private VegaControl.VLabel vLabel1;
		private AvTextBox.AvRecherche vLibelle;
		private BrowseColumnHeader browseColumnHeader3;

		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit dispose are the designer components released; the base class
			// disposes the rest.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants

		/// <summary>
		/// Designer setup: vbAvancer1 switches between the vPNormal and vPAvance panels; the lock
		/// buttons guard vDate, vFond_Caisse and vGroupAvancer; the grid lists currencies with an
		/// editable decimal float column and the float row number as an extra column; and the
		/// change handlers of vDate, vCaisse and vMag drive ForceCalcul.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifVente));
			this.vGroupBox1 = new VegaControl.VGroupBox();
			this.vLibelle = new AvTextBox.AvRecherche();
			this.browseColumnHeader3 = new Browse.BrowseColumnHeader();
			this.vLabel5 = new VegaControl.VLabel();
			this.vbVerrouDate = new LanveTo.VBVerrou();
			this.vDate = new AvForm.AvDate();
			this.vPNormal = new VegaControl.VPanel();
			this.vbVerrouFCN = new LanveTo.VBVerrou();
			this.vFond_Caisse = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.fileGestionCaisse = new LienSGBDM.UIs.FileSchema(this.components);
			this.vLabel1 = new VegaControl.VLabel();
			this.vPAvance = new VegaControl.VPanel();
			this.vbVerrouFCA = new LanveTo.VBVerrou();
			this.vGroupAvancer = new VegaControl.VGroupBox();
			this.browse1 = new Browse.Browse();
			this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
			this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
			this.vPanel1 = new VegaControl.VPanel();
			this.vLabel6 = new VegaControl.VLabel();
			this.vbAvancer1 = new LanveTo.VBAvancer();
			this.vLabel4 = new VegaControl.VLabel();
			this.vLabel3 = new VegaControl.VLabel();
			this.vLabel2 = new VegaControl.VLabel();
			this.vCaisse = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vMag = new AvTextBox.AvRechFile();
			this.vGroupBox1.SuspendLayout();
			this.vPNormal.SuspendLayout();
			this.vPAvance.SuspendLayout();
			this.vGroupAvancer.SuspendLayout();
			this.vPanel1.SuspendLayout();
			this.SuspendLayout();
			//
			// vGroupBox1
			//
			this.TableSchema.Table = "entvte";
			this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBox1.Controls.Add(this.vLibelle);
			this.vGroupBox1.Controls.Add(this.vLabel5);
			this.vGroupBox1.Controls.Add(this.vbVerrouDate);
			this.vGroupBox1.Controls.Add(this.vPNormal);
			this.vGroupBox1.Controls.Add(this.vPAvance);
			this.vGroupBox1.Controls.Add(this.vPanel1);
			this.vGroupBox1.Controls.Add(this.vLabel4);
			this.vGroupBox1.Controls.Add(this.vLabel3);
			this.vGroupBox1.Controls.Add(this.vLabel2);
			this.vGroupBox1.Controls.Add(this.vCaisse);
			this.vGroupBox1.Controls.Add(this.vMag);
			this.vGroupBox1.Controls.Add(this.vDate);
			this.vGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.vGroupBox1.Name = "vGroupBox1";
			this.vGroupBox1.Size = new System.Drawing.Size(319, 395);
			this.vGroupBox1.TabIndex = 0;
			this.vGroupBox1.TabStop = false;
			this.vGroupBox1.Text = "Journée de ventes";
			//
			// vLibelle
			//
			this.vLibelle.BackColor = System.Drawing.SystemColors.Control;
			this.vLibelle.BaseModifier = "";
			this.vLibelle.Champ = "libelle";
			this.vLibelle.Champs = "libelle";
			this.vLibelle.Columns.AddRange(new Listes.BColumnHeader[] {
									this.browseColumnHeader3});
			this.vLibelle.Distinct = true;
			this.vLibelle.FileSchema = this.TableSchema;
			this.vLibelle.FormSize = new System.Drawing.Size(0, 0);
			this.vLibelle.IgnoreRef = "";
			this.vLibelle.Location = new System.Drawing.Point(9, 133);
			this.vLibelle.ModeCreation = true;
			this.vLibelle.Name = "vLibelle";
			this.vLibelle.PreActiveRechereche = false;
			this.vLibelle.RefInterne = "";
			this.vLibelle.Size = new System.Drawing.Size(301, 21);
			this.vLibelle.SqlAddTable = "entvte AS e";
			this.vLibelle.GuildBrowse = "{B31E51B3-95AC-4937-9B9C-CABABD2D4D87}";
			this.vLibelle.SqlUseDistinct = true;
			this.vLibelle.TabIndex = 11;
			this.vLibelle.Table = "entvte";
			this.vLibelle.Titre = "";
			//
			// browseColumnHeader3
			//
			this.browseColumnHeader3.ChampSQL = "e.libelle";
			this.browseColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader3.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader3.IconPackImg = null;
			this.browseColumnHeader3.ImageIndex = 0;
			this.browseColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader3.Text = "Libellé de ventes";
			this.browseColumnHeader3.Width = 150;
			//
			// vLabel5
			//
			this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel5.Location = new System.Drawing.Point(6, 31);
			this.vLabel5.Name = "vLabel5";
			this.vLabel5.Size = new System.Drawing.Size(100, 20);
			this.vLabel5.TabIndex = 0;
			this.vLabel5.Text = "&Date";
			this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vbVerrouDate
			//
			this.vbVerrouDate.Appearance = System.Windows.Forms.Appearance.Button;
			this.vbVerrouDate.BackColor = System.Drawing.SystemColors.Control;
			this.vbVerrouDate.ControlVerrouille = this.vDate;
			this.vbVerrouDate.Droit = IOLicence.CSTRights.CaisseDateDev;
			this.vbVerrouDate.FlatAppearance.BorderSize = 0;
			this.vbVerrouDate.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouDate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouDate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.vbVerrouDate.ImageFromIconPack = null;
			this.vbVerrouDate.ImageIndex = 0;
			this.vbVerrouDate.Location = new System.Drawing.Point(110, 30);
			this.vbVerrouDate.Name = "vbVerrouDate";
			this.vbVerrouDate.Question = IOLicence.CSTRights.CaisseDateFin;
			this.vbVerrouDate.Size = new System.Drawing.Size(22, 22);
			this.vbVerrouDate.TabIndex = 1;
			this.vbVerrouDate.TabStop = false;
			this.vbVerrouDate.UseVisualStyleBackColor = true;
			//
			// vDate
			//
			this.vDate.BackColor = System.Drawing.SystemColors.Control;
			this.vDate.DateMin = null;
			this.vDate.Location = new System.Drawing.Point(138, 31);
			this.vDate.Name = "vDate";
			this.vDate.Size = new System.Drawing.Size(172, 21);
			this.vDate.TabIndex = 2;
			this.vDate.DataChanged += new System.EventHandler(this.vDate_DataChanged);
			//
			// vPNormal
			//
			this.vPNormal.BackColor = System.Drawing.SystemColors.Control;
			this.vPNormal.Controls.Add(this.vbVerrouFCN);
			this.vPNormal.Controls.Add(this.vLabel1);
			this.vPNormal.Controls.Add(this.vFond_Caisse);
			this.vPNormal.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.vPNormal.Location = new System.Drawing.Point(3, 160);
			this.vPNormal.Name = "vPNormal";
			this.vPNormal.Size = new System.Drawing.Size(313, 22);
			this.vPNormal.TabIndex = 9;
			//
			// vbVerrouFCN
			//
			this.vbVerrouFCN.Appearance = System.Windows.Forms.Appearance.Button;
			this.vbVerrouFCN.BackColor = System.Drawing.SystemColors.Control;
			this.vbVerrouFCN.ControlVerrouille = this.vFond_Caisse;
			this.vbVerrouFCN.Droit = IOLicence.CSTRights.CaissePanneFCRefus;
			this.vbVerrouFCN.FlatAppearance.BorderSize = 0;
			this.vbVerrouFCN.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCN.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCN.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCN.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.vbVerrouFCN.ImageFromIconPack = null;
			this.vbVerrouFCN.ImageIndex = 0;
			this.vbVerrouFCN.Location = new System.Drawing.Point(107, 0);
			this.vbVerrouFCN.Name = "vbVerrouFCN";
			this.vbVerrouFCN.Question = IOLicence.CSTRights.CaissePanneFCAccept;
			this.vbVerrouFCN.Size = new System.Drawing.Size(22, 22);
			this.vbVerrouFCN.TabIndex = 1;
			this.vbVerrouFCN.TabStop = false;
			this.vbVerrouFCN.UseVisualStyleBackColor = true;
			//
			// vFond_Caisse
			//
			this.vFond_Caisse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vFond_Caisse.BackColor = System.Drawing.SystemColors.Window;
			this.vFond_Caisse.Champs = "fondcaisse";
			this.vFond_Caisse.FileSchema = this.fileGestionCaisse;
			this.vFond_Caisse.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vFond_Caisse.Location = new System.Drawing.Point(135, 0);
			this.vFond_Caisse.Name = "vFond_Caisse";
			this.vFond_Caisse.Size = new System.Drawing.Size(172, 22);
			this.vFond_Caisse.TabIndex = 2;
			//
			// fileGestionCaisse
			//
			this.fileGestionCaisse.Table = "gestioncaisse";
			//
			// vLabel1
			//
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(3, 1);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(100, 20);
			this.vLabel1.TabIndex = 0;
			this.vLabel1.Text = "&Fond de caisse";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vPAvance
			//
			this.vPAvance.BackColor = System.Drawing.SystemColors.Control;
			this.vPAvance.Controls.Add(this.vbVerrouFCA);
			this.vPAvance.Controls.Add(this.vGroupAvancer);
			this.vPAvance.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.vPAvance.Location = new System.Drawing.Point(3, 182);
			this.vPAvance.Name = "vPAvance";
			this.vPAvance.Size = new System.Drawing.Size(313, 181);
			this.vPAvance.TabIndex = 9;
			//
			// vbVerrouFCA
			//
			this.vbVerrouFCA.Appearance = System.Windows.Forms.Appearance.Button;
			this.vbVerrouFCA.BackColor = System.Drawing.SystemColors.Control;
			this.vbVerrouFCA.ControlVerrouille = this.vGroupAvancer;
			this.vbVerrouFCA.Droit = IOLicence.CSTRights.CaissePanneFCRefus;
			this.vbVerrouFCA.FlatAppearance.BorderSize = 0;
			this.vbVerrouFCA.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCA.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCA.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.vbVerrouFCA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.vbVerrouFCA.ImageFromIconPack = null;
			this.vbVerrouFCA.ImageIndex = 0;
			this.vbVerrouFCA.Location = new System.Drawing.Point(6, -3);
			this.vbVerrouFCA.Name = "vbVerrouFCA";
			this.vbVerrouFCA.Question = IOLicence.CSTRights.CaissePanneFCAccept;
			this.vbVerrouFCA.Size = new System.Drawing.Size(22, 22);
			this.vbVerrouFCA.TabIndex = 1;
			this.vbVerrouFCA.TabStop = false;
			this.vbVerrouFCA.UseVisualStyleBackColor = true;
			//
			// vGroupAvancer
			//
			this.vGroupAvancer.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupAvancer.Controls.Add(this.browse1);
			this.vGroupAvancer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vGroupAvancer.Location = new System.Drawing.Point(0, 0);
			this.vGroupAvancer.Name = "vGroupAvancer";
			this.vGroupAvancer.Size = new System.Drawing.Size(313, 181);
			this.vGroupAvancer.TabIndex = 0;
			this.vGroupAvancer.TabStop = false;
			this.vGroupAvancer.Text = "        Saisi&e du fond de caisse avancée";
			//
			// browse1
			//
			this.browse1.ActiveLecture = false;
			this.browse1.AllowDrop = true;
			this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((System.Byte)(220)), ((System.Byte)(232)), ((System.Byte)(255)));
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BCreer = null;
			this.browse1.BLien = null;
			this.browse1.BModifier = null;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = null;
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((System.Byte)(231)), ((System.Byte)(237)), ((System.Byte)(245)));
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((System.Byte)(185)), ((System.Byte)(203)), ((System.Byte)(231)));
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
									this.browseColumnHeader1,
									this.browseColumnHeader2});
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new System.Drawing.Point(6, 22);
			this.browse1.Name = "browse1";
			this.browse1.SaisieBox = true;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size(302, 153);
			this.browse1.SqlAddColSelect = "g.no_gestioncaisse";
			this.browse1.SqlAddTable = "monnaies AS m LEFT JOIN gestioncaisse AS g ON(m.no_monnaies = g.no_monnaies)";
			this.browse1.SqlChampDeReference = "m.no_monnaies";
			this.browse1.GuildBrowse = "{DC023B48-AF50-4018-8A75-23AC326642CA}";
			this.browse1.SQLLien = "";
			this.browse1.SupportLocalization = false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browseAvancer";
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "";
			this.browse1.EventAvantGesliste += new System.EventHandler(this.browse1_EventAvantGesliste);
			this.browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
			//
			// browseColumnHeader1
			//
			this.browseColumnHeader1.AutoTrie = false;
			this.browseColumnHeader1.ChampSQL = "m.nom";
			this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader1.IconPackImg = null;
			this.browseColumnHeader1.ImageIndex = 0;
			this.browseColumnHeader1.ListView = this.browse1;
			this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader1.Text = "Monnaies";
			this.browseColumnHeader1.Width = 120;
			//
			// browseColumnHeader2
			//
			this.browseColumnHeader2.AutoTrie = false;
			this.browseColumnHeader2.ChampSQL = "COALESCE(g.fondcaisse, 0)";
			this.browseColumnHeader2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader2.ColonneEdit = true;
			this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Decimal;
			this.browseColumnHeader2.IconPackImg = null;
			this.browseColumnHeader2.ListView = this.browse1;
			this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.browseColumnHeader2.Text = "Fond de caisse";
			this.browseColumnHeader2.TypeSaisie = 1;
			this.browseColumnHeader2.Width = 120;
			//
			// vPanel1
			//
			this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel1.Controls.Add(this.vLabel6);
			this.vPanel1.Controls.Add(this.vbAvancer1);
			this.vPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.vPanel1.Location = new System.Drawing.Point(3, 363);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Size = new System.Drawing.Size(313, 29);
			this.vPanel1.TabIndex = 10;
			//
			// vLabel6
			//
			this.vLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel6.Location = new System.Drawing.Point(3, 7);
			this.vLabel6.Name = "vLabel6";
			this.vLabel6.Size = new System.Drawing.Size(205, 21);
			this.vLabel6.TabIndex = 0;
			this.vLabel6.Text = "Changer de saisie en mode :";
			this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vbAvancer1
			//
			this.vbAvancer1.Appearance = System.Windows.Forms.Appearance.Button;
			this.vbAvancer1.Avance = this.vPAvance;
			this.vbAvancer1.BackColor = System.Drawing.SystemColors.Control;
			this.vbAvancer1.ControlReTaille = this;
			this.vbAvancer1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vbAvancer1.ImageFromIconPack = null;
			this.vbAvancer1.ImageIndex = 1;
			this.vbAvancer1.Location = new System.Drawing.Point(214, 6);
			this.vbAvancer1.Name = "vbAvancer1";
			this.vbAvancer1.Normal = this.vPNormal;
			this.vbAvancer1.Size = new System.Drawing.Size(94, 22);
			this.vbAvancer1.TabIndex = 1;
			this.vbAvancer1.Text = "Ava&ncé";
			this.vbAvancer1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.vToolTip.SetToolTip(this.vbAvancer1, "Mode de saisie du fond de caisse");
			this.vbAvancer1.UseVisualStyleBackColor = true;
			//
			// vLabel4
			//
			this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel4.Location = new System.Drawing.Point(6, 111);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(252, 20);
			this.vLabel4.TabIndex = 7;
			this.vLabel4.Text = "&Libellé de la journée de ventes";
			this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vLabel3
			//
			this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel3.Location = new System.Drawing.Point(6, 84);
			this.vLabel3.Name = "vLabel3";
			this.vLabel3.Size = new System.Drawing.Size(100, 20);
			this.vLabel3.TabIndex = 5;
			this.vLabel3.Text = "N° &Caisse";
			this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vLabel2
			//
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(6, 58);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(100, 20);
			this.vLabel2.TabIndex = 3;
			this.vLabel2.Text = "&Magasin";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// vCaisse
			//
			this.vCaisse.BackColor = System.Drawing.SystemColors.Window;
			this.vCaisse.Champs = "caisse";
			this.vCaisse.FileSchema = this.TableSchema;
			this.vCaisse.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vCaisse.Location = new System.Drawing.Point(138, 84);
			this.vCaisse.Name = "vCaisse";
			this.vCaisse.Size = new System.Drawing.Size(172, 22);
			this.vCaisse.TabIndex = 6;
			this.vCaisse.DataChanged += new System.EventHandler(this.vCaisse_DataChanged);
			//
			// vMag
			//
			this.vMag.BackColor = System.Drawing.SystemColors.Control;
			this.vMag.FormSize = new System.Drawing.Size(0, 0);
			this.vMag.IgnoreRef = "";
			this.vMag.Location = new System.Drawing.Point(138, 57);
			this.vMag.Name = "vMag";
			this.vMag.Size = new System.Drawing.Size(172, 21);
			this.vMag.TabIndex = 4;
			this.vMag.TableToUse = AvTextBox.AvRechFile.table.Magasin;
			this.vMag.DataValidated += new System.EventHandler(this.vMag_DataValidated);
			//
			// ModifVente
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vGroupBox1);
			this.IdTable = "e.no_entvte";
			this.Name = "ModifVente";
			this.Size = new System.Drawing.Size(319, 395);
			this.SqlSelect = ((string)(resources.GetObject("$this.SqlSelect")));
			this.ContainerShown += new System.EventHandler(this.ModifVente_ContainerShown);
			this.vGroupBox1.ResumeLayout(false);
			this.vPNormal.ResumeLayout(false);
			this.vPAvance.ResumeLayout(false);
			this.vGroupAvancer.ResumeLayout(false);
			this.vPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion


    }
}
