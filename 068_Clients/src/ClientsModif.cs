/*
 * Edits one client: a family that holds the address, its first member, and that member's first
 * card with its barcode. A record either arrives through LoadingData and DataLoaded, which build
 * the family from the member reference, or through OnOpeningCreation, which builds a new family
 * with defaults. Both paths end in _Remplir, which copies the objects into the boxes. PrepareData
 * copies the boxes back, and CheckData validates the member values. WritingData sends the family's
 * instructions from PrepareSaving to the replicator and takes the new member number as the
 * reference on creation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using GestionBase.ClassWrite;
using LienSGBDM;
using LoadResources;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateRecord;
using VegaControl;

namespace Clients
{
	/// <summary>
	/// Fiche d'un client : sa famille (adresse), son membre et la carte du membre (code barre).
	/// La référence est le numéro du membre. Contexte de création { "2", code de la carte, numéro
	/// du type de carte } : la carte nouvelle porte ce code et ce type (carte lue en caisse).
	/// </summary>
	public class ClientsModif : RecordObjectControl
	{
		#region Variables
		protected TFamilleClient _Famille;
		protected TMembre _Membre;
		/// <summary>
		/// Set when a box or the civility list changes outside _Remplir. Cleared after a fill and
		/// after a write, and returned by ContainHasBeenModified.
		/// </summary>
		private bool _Modifie = false;
		/// <summary>
		/// True during _Remplir, so the TextChanged events its assignments raise are not counted as
		/// user edits.
		/// </summary>
		private bool _Remplissage = false;

		protected VGroupBox vGroupMembre;
		protected VGroupBox vGroupAdresse;
		protected VTextBox vTextBoxNom;
		protected VTextBox vTextBoxPrenom;
		protected ComboBox vComboSexe;
		protected VTextBox vTextBoxTel;
		protected VTextBox vTextBoxMail;
		protected VTextBox vTextBoxCarte;
		protected VTextBox vTextBoxAdresse1;
		protected VTextBox vTextBoxCodePostal;
		protected VTextBox vTextBoxVille;
		#endregion

		#region Constructeur
		public ClientsModif()
		{
			Size = new Size(420, 330);
			vGroupMembre = new VGroupBox { Text = LoadPack.Translate("Membre"), Location = new Point(6, 6), Size = new Size(408, 186) };
			vGroupAdresse = new VGroupBox { Text = LoadPack.Translate("Adresse"), Location = new Point(6, 196), Size = new Size(408, 126) };
			int y = 20;
			vTextBoxNom = _Zone(vGroupMembre, "Nom", ref y);
			vTextBoxPrenom = _Zone(vGroupMembre, "Prénom", ref y);
			vComboSexe = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, y), Width = 160 };
			// Only these three values are offered; _Remplir shows any other Sexe as Inconnu, so
			// SelectedItem always matches an item.
			foreach (Sexe s in new Sexe[] { Sexe.Inconnu, Sexe.Homme, Sexe.Femme })
				vComboSexe.Items.Add(s);
			vGroupMembre.Controls.Add(new VLabel { Text = LoadPack.Translate("Civilité"), Location = new Point(8, y + 3), AutoSize = true });
			vGroupMembre.Controls.Add(vComboSexe);
			vComboSexe.SelectedIndexChanged += _Change;
			y += 27;
			vTextBoxTel = _Zone(vGroupMembre, "Téléphone", ref y);
			vTextBoxMail = _Zone(vGroupMembre, "E-mail", ref y);
			vTextBoxCarte = _Zone(vGroupMembre, "Code carte", ref y);
			y = 20;
			vTextBoxAdresse1 = _Zone(vGroupAdresse, "Adresse", ref y);
			vTextBoxCodePostal = _Zone(vGroupAdresse, "Code postal", ref y);
			vTextBoxVille = _Zone(vGroupAdresse, "Ville", ref y);
			Controls.Add(vGroupMembre);
			Controls.Add(vGroupAdresse);
		}

		/// <summary>
		/// Adds a label and a 276-pixel box at the running y, hooks the box to _Change, and moves y
		/// down 27. For example, a group's first box sits at 20 and the next at 47.
		/// </summary>
		private VTextBox _Zone(Control Groupe, string Libelle, ref int y)
		{
			VTextBox t = new VTextBox { Location = new Point(120, y), Width = 276 };
			Groupe.Controls.Add(new VLabel { Text = LoadPack.Translate(Libelle), Location = new Point(8, y + 3), AutoSize = true });
			Groupe.Controls.Add(t);
			t.TextChanged += _Change;
			y += 27;
			return t;
		}

		private void _Change(object sender, EventArgs e)
		{
			if (!_Remplissage) _Modifie = true;
		}
		#endregion

		#region Methodes de SAISIE
		protected override string GetSQLTableName()
		{
			return "membre";
		}

		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un client");
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Mise à jour d'un client");
		}

		/// <summary>La carte du membre (la première), créée au besoin.</summary>
		protected TCarte Carte
		{
			// Reading Carte on a member with no card adds a new card, so even a read changes
			// _Membre. CodeCarte reads without adding.
			get
			{
				if (_Membre.Cartes.Count == 0) _Membre.Cartes.Add(TCarte.CreateCarte());
				return _Membre.Cartes[0];
			}
		}

		/// <summary>Le code barre de la carte, "" s'il est encore à calculer.</summary>
		protected string CodeCarte
		{
			get
			{
				TCarte c = _Membre.Cartes.Count == 0 ? null : _Membre.Cartes[0];
				// Returns "" when there is no card, when the card has no code link, or when the
				// code is null.
				return c == null || c.CodeCartes.Count == 0 ? "" : c.CodeCartes[0].Code.Code ?? "";
			}
		}

		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation();
			_Famille = TFamilleClient.CreateFamilleClient();
			_Famille.Date_Create = DateTime.Today;
			// A new family takes the store number of the replicator's current token, but only when
			// a replicator exists and that number is not empty.
			if (SGBDM.Replicateur != null && SGBDM.Replicateur.CurrentToken.NoMagasin != "")
				_Famille.No_Magasin = SGBDM.Replicateur.CurrentToken.NoMagasin;
			_Membre = _Famille.Membres[0];
			_Membre.Sexe = torbeZo.OptionClient.SexeDefaut;
			if (torbeZo.OptionClient.IdentDefaut != "") _Membre.Ident = torbeZo.OptionClient.IdentDefaut;
			// Carte lue en caisse : son code et le type de carte dont le format l'a reconnue.
			object[] ctx = _BrowseContext as object[];
			// Any other context, or one with fewer than three elements, leaves the new card as
			// created.
			if (ctx != null && ctx.Length >= 3 && Convert.ToString(ctx[0]) == "2")
			{
				Carte.CodeCartes[0].Code.Code = Convert.ToString(ctx[1]);
				Carte.No_TypeCarte = Convert.ToString(ctx[2]);
			}
			_Remplir();
		}

		protected override object LoadingData(Traitment ReadingTraitment)
		{
			TFamilleClient famille = null;
			SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions);
			r.RawTraitement += delegate(SQLDirectReader Reader)
			{
				// If this callback never runs, null is returned and DataLoaded throws "Membre
				// inconnu".
				famille = TFamilleClient.CreateFamilleClientToMembre(Convert.ToString(_Reference), Reader);
			};
			r.Execute(ReadingTraitment);
			return famille;
		}

		protected override void DataLoaded(object LoadedData)
		{
			base.DataLoaded(LoadedData);
			_Famille = LoadedData as TFamilleClient;
			if (_Famille == null || _Famille.Membres.Count == 0)
				throw new ArgumentException(LoadPack.Translate("Membre inconnu") + " : " + _Reference);
			_Membre = _Famille.Membres[0];
			_Remplir();
		}

		/// <summary>Les zones prennent les valeurs du membre, de sa famille et de sa carte.</summary>
		protected virtual void _Remplir()
		{
			_Remplissage = true;
			vTextBoxNom.Text = _Membre.Nom;
			vTextBoxPrenom.Text = _Membre.Prenom;
			// Any value other than Homme or Femme is shown as Inconnu.
			vComboSexe.SelectedItem = _Membre.Sexe == Sexe.Homme || _Membre.Sexe == Sexe.Femme ? _Membre.Sexe : Sexe.Inconnu;
			vTextBoxTel.Text = _Membre.Tel1;
			vTextBoxMail.Text = _Membre.Mail;
			vTextBoxCarte.Text = CodeCarte;
			// Without a family the address group is disabled, and its boxes keep whatever text
			// they already had.
			vGroupAdresse.Enabled = _Famille != null;
			if (_Famille != null)
			{
				vTextBoxAdresse1.Text = _Famille.Adresses.Adresse1;
				vTextBoxCodePostal.Text = _Famille.Adresses.Code_Postal;
				vTextBoxVille.Text = _Famille.Adresses.Ville;
			}
			_Remplissage = false;
			// Cleared after the fill, so a freshly loaded or created record counts as unmodified.
			_Modifie = false;
		}

		protected override void PrepareData()
		{
			base.PrepareData();
			_Membre.Nom = vTextBoxNom.Text.Trim();
			_Membre.Prenom = vTextBoxPrenom.Text.Trim();
			// A selection that is not a Sexe leaves the member's value as it was.
			if (vComboSexe.SelectedItem is Sexe) _Membre.Sexe = (Sexe)vComboSexe.SelectedItem;
			_Membre.Tel1 = vTextBoxTel.Text.Trim();
			_Membre.Mail = vTextBoxMail.Text.Trim();
			string code = vTextBoxCarte.Text.Trim();
			// The box is compared with the card's current code. Example: with ABC on the card,
			// typing ABC changes nothing, while typing XYZ replaces the link with a new code XYZ.
			if (code != CodeCarte)
			{
				// A changed code replaces the card's link to its code: the old link is deleted and
				// a new one written with the code typed.
				if (Carte.CodeCartes.Count > 0) Carte.CodeCartes.Remove(Carte.CodeCartes[0]);
				TCodeCarte cc = new TCodeCarte();
				cc.Code.Code = code;
				Carte.CodeCartes.Add(cc);
			}
			if (_Famille != null)
			{
				_Famille.Adresses.Adresse1 = vTextBoxAdresse1.Text.Trim();
				_Famille.Adresses.Code_Postal = vTextBoxCodePostal.Text.Trim();
				_Famille.Adresses.Ville = vTextBoxVille.Text.Trim();
			}
		}

		/// <summary>Le nom est obligatoire ; un code de carte saisi ne doit être celui d'aucune autre carte.</summary>
		protected override bool CheckData()
		{
			if (_Membre.Nom == "")
			{
				new VCtrlHotSpot(vTextBoxNom, LoadPack.Translate("Champ obligatoire") + " : " + LoadPack.Translate("Nom"));
				return false;
			}
			// Reads the card's code rather than the box, so the check applies to whatever code
			// PrepareData put on the card.
			string code = CodeCarte;
			if (code != "" && _CodeDejaPris(code))
			{
				new VCtrlHotSpot(vTextBoxCarte, LoadPack.Translate("Ce code est déjà celui d'une autre carte") + " : " + code);
				return false;
			}
			return true;
		}

		private bool _CodeDejaPris(string Code)
		{
			// The card's own number is excluded so it does not clash with itself. A card without a
			// number compares as "", so every card with that code counts. no_carte is cast to text
			// to match this string parameter.
			string noCarte = Carte.No_Interne ?? "";
			bool pris = false;
			SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions);
			r.RawTraitement += delegate(SQLDirectReader Reader)
			{
				using (System.Data.IDbCommand cmd = Reader.SQLConnection.CreateCommand())
				{
					cmd.CommandText = "SELECT count(*) FROM codecarte AS cc JOIN code AS co ON co.no_code = cc.no_code WHERE co.code = @code AND cc.no_carte::text <> @carte";
					System.Data.IDbDataParameter p = cmd.CreateParameter();
					p.ParameterName = "code";
					p.Value = Code;
					cmd.Parameters.Add(p);
					p = cmd.CreateParameter();
					p.ParameterName = "carte";
					p.Value = noCarte;
					cmd.Parameters.Add(p);
					pris = Convert.ToInt64(cmd.ExecuteScalar()) > 0;
				}
			};
			r.Execute(null);
			return pris;
		}

		/// <summary>Ce qu'écrit la fiche : la famille avec son membre et sa carte.</summary>
		protected virtual Instructions InstructionsEcriture()
		{
			return _Famille.InstructionWrite();
		}

		protected override object PrepareSaving(ref bool Cancel)
		{
			return InstructionsEcriture();
		}

		protected override void WritingData(Traitment WritingTraitment, object Data)
		{
			Instructions ins = Data as Instructions;
			// When there is nothing to write, _Modifie stays set.
			if (ins == null || ins.Count == 0) return;
			using (ContexteFrontEnd c = new ContexteFrontEnd(WritingTraitment))
			{
				NoReturns n = c.SendToReplicateur(ins);
				// Only on creation does the member number returned by the replicator become
				// _Reference; an empty number keeps the previous reference.
				if (IsInCreation && n != null)
				{
					string no = n.ReturnNo_Interne("membre");
					if (no != "") _Reference = no;
				}
			}
			_Modifie = false;
		}

		public override bool ContainHasBeenModified()
		{
			return _Modifie;
		}
		#endregion
	}
}
