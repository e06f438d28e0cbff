using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using Browse;
using LanveTo;
using Listes;
using LoadResources;
using Port;
using VegaControl;

namespace Ventes
{
	/// <summary>
	/// La fenêtre de saisie des ventes (celle que OVentes crée par défaut, "Ventes.StandardVentes") :
	/// en haut le numéro de débit, le caissier et la recherche (code lu ou saisi) ; au centre les
	/// lignes du débit et les règlements ; à droite les informations du client et la photo ; en
	/// bas et à droite les claviers tactiles. OVentes la pilote par IVentes.
	/// </summary>
	public class StandardVentes : VForm, IVentes
	{
		public event EventHandler<EventArgProcessCmdKey> EventProcessCmdKey;

		protected OVentes _OVentes;
		// La vente imprime son ticket (PortDef.Ticket) : rien d'autre dans le code ne règle ce mode.
		private int _Ticket = PortDef.Ticket.TicketVente;
		private bool _CanFacture = false;
		private bool _Photo = false;

		private readonly ControlCode vNDebit = new ControlCode();
		private readonly Button vListeDebits = new Button();
		private readonly AvAbstractRecherche vCaissier = new AvAbstractRecherche();
		private readonly VTextBox vRecherche = new VTextBox();
		private readonly VTextBox vNote = new VTextBox();
		private readonly VCheckBox vActivationCarte = new VCheckBox();
		private readonly Label vTotal = new Label();
		private readonly Label vMessage = new Label();
		private readonly Label vScanner = new Label();
		private readonly WebBrowser vInfo = new WebBrowser();
		private readonly SqlPhotosCollection.Diaporama vDiaporama = new SqlPhotosCollection.Diaporama();
		private readonly BrowseClassWrites vDetvte = new BrowseClassWrites();
		private readonly BrowseClassWrites vReglement = new BrowseClassWrites();
		private readonly SplitContainer vSplitDroite = new SplitContainer();
		private readonly SplitContainer vSplitBas = new SplitContainer();
		private readonly GestionVte.Tactile.ControleTactile vTactileBas = new GestionVte.Tactile.ControleTactile();
		private readonly GestionVte.Tactile.ControleTactile vTactileDroite = new GestionVte.Tactile.ControleTactile();

		// Colonnes des lignes : dans l'ordre où OVentes remplit les cases (vendeur, article,
		// quantité, prix unitaire, % de solde, prix total, prix hors solde, stock, statut, défaut).
		private readonly BColumnHeader cVendeur = Colonne("Vendeur", 90, 4, true);
		private readonly BColumnHeader cArticle = Colonne("Article", 220, 0, false);
		private readonly BColumnHeader cQte = Colonne("Qté", 50, 1, true);
		private readonly BColumnHeader cPVU = Colonne("PV", 70, 3, true);
		private readonly BColumnHeader cRemSolde = Colonne("% Solde", 60, 2, true);
		private readonly BColumnHeader cPVT = Colonne("PVT", 80, 3, true);
		private readonly BColumnHeader cPVTHS = Colonne("PVT hors solde", 80, 0, false);
		private readonly BColumnHeader cStock = Colonne("Stock", 50, 0, false);
		private readonly BColumnHeader cStatut = Colonne("Statut", 70, 5, true);
		private readonly BColumnHeader cDefectueux = Colonne("Défaut", 70, 6, true);
		// Cases cachées que OVentes remplit ensuite : le PVTTC théorique et le cours de la double monnaie.
		private readonly BColumnHeader cPVTTCTheo = Colonne("PVTTC théorique", 0, 0, false);
		private readonly BColumnHeader cCours = Colonne("Double monnaie", 0, 0, false);
		// Colonnes des règlements : le règlement, sa donnée (numéro, échéance, devise ...), le montant.
		private readonly BColumnHeader cReglement = Colonne("Règlement", 200, 0, false);
		private readonly BColumnHeader cDonneeReg = Colonne("Donnée", 140, 2, true);
		private readonly BColumnHeader cMontant = Colonne("Montant", 90, 1, true);

		private static BColumnHeader Colonne(string Titre, int Largeur, int TypeSaisie, bool Edition)
		{
			BColumnHeader c = new BColumnHeader();
			c.Text = LoadPack.Translate(Titre);
			c.Width = Largeur;
			c.TypeSaisie = TypeSaisie;
			c.ColonneEdit = Edition;
			c.AutoTrie = false;
			return c;
		}

		public StandardVentes()
		{
			SuspendLayout();
			Text = LoadPack.Translate("Saisie des ventes");
			ClientSize = new Size(1000, 680);
			KeyPreview = true;

			Panel haut = new Panel();
			haut.Dock = DockStyle.Top;
			// À la largeur de la fenêtre, pour que le total ancré à droite y reste.
			haut.SetBounds(0, 0, ClientSize.Width, 58);
			Ajoute(haut, "N° débit", 8, vNDebit, 110);
			vListeDebits.Text = "...";
			vListeDebits.SetBounds(124, 24, 26, 22);
			haut.Controls.Add(vListeDebits);
			Ajoute(haut, "Caissier", 160, vCaissier, 150);
			// Le code du vendeur saisi est cherché dans vendeur ; Choix est son numéro.
			vCaissier.Table = "vendeur";
			vCaissier.Champ = "code_vendeur::text";
			vCaissier.RefInterne = "vendeur.no_vendeur";
			// Cherché avant que OVentes ne lise le choix (Validated), AvRecherche ne cherchant qu'après ;
			// un texte qui n'est pas un code (le nom du vendeur d'un débit repris) garde le choix fait.
			vCaissier.Validating += delegate
			{
				string choix = vCaissier.Choix;
				vCaissier.RechercheInformation("");
				if (vCaissier.Choix == "") vCaissier.Choix = choix;
			};
			Ajoute(haut, "Recherche", 320, vRecherche, 260);
			vActivationCarte.Text = LoadPack.Translate("Carte");
			vActivationCarte.SetBounds(590, 24, 70, 22);
			haut.Controls.Add(vActivationCarte);
			vTotal.Font = new Font(Font.FontFamily, 16f, FontStyle.Bold);
			vTotal.TextAlign = ContentAlignment.MiddleRight;
			vTotal.SetBounds(670, 8, 320, 40);
			vTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			haut.Controls.Add(vTotal);

			vDetvte.Dock = DockStyle.Fill;
			vDetvte.Columns.AddRange(new BColumnHeader[] { cVendeur, cArticle, cQte, cPVU, cRemSolde, cPVT, cPVTHS, cStock, cStatut, cDefectueux, cPVTTCTheo, cCours });
			cPVTTCTheo.NonVisible = true;
			cCours.NonVisible = true;
			vReglement.Dock = DockStyle.Bottom;
			vReglement.Height = 160;
			vReglement.Columns.AddRange(new BColumnHeader[] { cReglement, cDonneeReg, cMontant });
			// OVentes marks the quarantine of each line in the case after the reference.
			vDetvte.Quarantaine = true;
			vReglement.Quarantaine = true;
			vNote.Dock = DockStyle.Bottom;
			vNote.Multiline = true;
			vNote.Height = 40;
			vMessage.Dock = DockStyle.Bottom;
			vMessage.Height = 20;
			vMessage.ForeColor = Color.DarkBlue;
			vScanner.Dock = DockStyle.Bottom;
			vScanner.Height = 20;
			vScanner.ForeColor = Color.DarkRed;

			vSplitDroite.Dock = DockStyle.Fill;
			vSplitDroite.SplitterDistance = 700;
			vSplitDroite.Panel1.Controls.Add(vDetvte);
			vSplitDroite.Panel1.Controls.Add(vReglement);
			vSplitDroite.Panel1.Controls.Add(vNote);
			vSplitDroite.Panel1.Controls.Add(vScanner);
			vSplitDroite.Panel1.Controls.Add(vMessage);
			vInfo.Dock = DockStyle.Fill;
			vInfo.ScriptErrorsSuppressed = true;
			vDiaporama.Dock = DockStyle.Bottom;
			vDiaporama.Height = 160;
			vDiaporama.Visible = false;
			vTactileDroite.Dock = DockStyle.Bottom;
			vTactileDroite.Height = 0;
			vSplitDroite.Panel2.Controls.Add(vInfo);
			vSplitDroite.Panel2.Controls.Add(vDiaporama);
			vSplitDroite.Panel2.Controls.Add(vTactileDroite);

			vSplitBas.Dock = DockStyle.Fill;
			vSplitBas.Orientation = Orientation.Horizontal;
			vSplitBas.Panel1.Controls.Add(vSplitDroite);
			vTactileBas.Dock = DockStyle.Fill;
			vSplitBas.Panel2.Controls.Add(vTactileBas);
			vSplitBas.Panel2Collapsed = true;

			Controls.Add(vSplitBas);
			Controls.Add(haut);
			ResumeLayout(false);
			ChangementDePhase(OVentes.PhaseDeVente.EnAttente);
		}

		/// <summary>
		/// Centrée sur sa parente (AutoVente, parquée hors de l'écran), la fenêtre s'ouvrirait en
		/// partie hors de l'écran : elle est ramenée dans l'écran.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Rectangle ecran = Screen.FromControl(this).WorkingArea;
			Location = new Point(Math.Max(ecran.Left, Math.Min(Left, ecran.Right - Width)), Math.Max(ecran.Top, Math.Min(Top, ecran.Bottom - Height)));
		}

		private static void Ajoute(Panel Haut, string Titre, int X, Control Zone, int Largeur)
		{
			Label l = new Label();
			l.Text = LoadPack.Translate(Titre);
			l.SetBounds(X, 4, Largeur, 18);
			Zone.SetBounds(X, 24, Largeur, 22);
			Haut.Controls.Add(l);
			Haut.Controls.Add(Zone);
		}

		/// <summary>Les touches passent d'abord par OVentes (ActionKey) ; une touche traitée s'arrête là.</summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (EventProcessCmdKey != null)
			{
				EventArgProcessCmdKey e = new EventArgProcessCmdKey(keyData);
				EventProcessCmdKey(this, e);
				if (e.Traiter) return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		#region IVentes
		public int Ticket
		{
			get { return _Ticket; }
			set { _Ticket = value; }
		}

		public bool CanFacture
		{
			get { return _CanFacture; }
			set { _CanFacture = value; }
		}

		public VCheckBox ActivationCarte
		{
			get { return vActivationCarte; }
		}

		/// <summary>La photo de l'article choisi est montrée sous les informations.</summary>
		public bool Photo
		{
			get { return _Photo; }
			set { _Photo = value; vDiaporama.Visible = value; }
		}

		public string Titre
		{
			set { Text = value; }
		}

		public string InfoHtml
		{
			set { vInfo.DocumentText = value ?? ""; }
		}

		public string TotalDebit
		{
			set { vTotal.Text = value; }
		}

		public Control RechercheParListeDebit
		{
			get { return vListeDebits; }
		}

		public VTextBox ControlRecherche
		{
			get { return vRecherche; }
		}

		public AvAbstractRecherche ControlCaissier
		{
			get { return vCaissier; }
		}

		public ControlCode ControlNDebit
		{
			get { return vNDebit; }
		}

		public BrowseClassWrites ListDetvte
		{
			get { return vDetvte; }
		}

		public BrowseClassWrites ListReglement
		{
			get { return vReglement; }
		}

		public BColumnHeader Montant { get { return cMontant; } }
		public BColumnHeader DonneeReg { get { return cDonneeReg; } }
		public BColumnHeader Vendeur { get { return cVendeur; } }
		public BColumnHeader PVT { get { return cPVT; } }
		public BColumnHeader Qte { get { return cQte; } }
		public BColumnHeader PVTHS { get { return cPVTHS; } }
		public BColumnHeader RemSolde { get { return cRemSolde; } }
		public BColumnHeader PVU { get { return cPVU; } }
		public BColumnHeader Statut { get { return cStatut; } }
		public BColumnHeader Defectueux { get { return cDefectueux; } }

		public GestionVte.Tactile.ControleTactile TactileBas
		{
			get { return vTactileBas; }
		}

		public GestionVte.Tactile.ControleTactile TactileDroite
		{
			get { return vTactileDroite; }
		}

		public SplitContainer SplitContainerDroite
		{
			get { return vSplitDroite; }
		}

		public SplitContainer SplitContainerBas
		{
			get { return vSplitBas; }
		}

		public SqlPhotosCollection.Diaporama Diaporama
		{
			get { return vDiaporama; }
		}

		public VTextBox ControlNote
		{
			get { return vNote; }
		}

		public string Note
		{
			get { return vNote.Text; }
			set { vNote.Text = value ?? ""; }
		}

		public string ValeurRecherche
		{
			get { return vRecherche.Text; }
			set { vRecherche.Text = value ?? ""; }
		}

		public string ValeurCaissier
		{
			get { return Convert.ToString(vCaissier.Choix); }
			set { vCaissier.Choix = value ?? ""; }
		}

		/// <summary>Le numéro de débit saisi (0 s'il n'est pas un nombre).</summary>
		public long ValeurNDebit
		{
			get
			{
				long n;
				return long.TryParse(vNDebit.Text.Trim(), out n) ? n : 0;
			}
			set { vNDebit.Text = value.ToString(); }
		}

		public void MessageInformation(string Message)
		{
			vMessage.Text = Message ?? "";
		}

		public void MessageScanner(string Message)
		{
			vScanner.Text = Message ?? "";
		}

		public void SelectAllRecherche()
		{
			vRecherche.Focus();
			vRecherche.SelectAll();
		}

		public void ShowOwned()
		{
			ShowOwned(Owner);
		}

		/// <summary>Un nouveau débit : le numéro proposé, des lignes et des messages vides.</summary>
		public void InitNewDebit(long MaxNDebit)
		{
			ValeurNDebit = MaxNDebit;
			vMessage.Text = "";
			vScanner.Text = "";
			vTotal.Text = "";
			Note = "";
			ValeurRecherche = "";
		}

		public void SetOVentes(OVentes OVentes)
		{
			_OVentes = OVentes;
		}

		public VForm GetForm()
		{
			return this;
		}

		/// <summary>
		/// Chaque phase ouvre sa zone : le numéro de débit en attente, le caissier, puis la
		/// recherche et les listes pendant la vente et le règlement.
		/// </summary>
		public void ChangementDePhase(OVentes.PhaseDeVente PhaseDeVente)
		{
			bool vente = PhaseDeVente == OVentes.PhaseDeVente.Vente || PhaseDeVente == OVentes.PhaseDeVente.Reglement;
			vNDebit.Enabled = PhaseDeVente == OVentes.PhaseDeVente.EnAttente;
			vListeDebits.Enabled = PhaseDeVente == OVentes.PhaseDeVente.EnAttente;
			vCaissier.Enabled = PhaseDeVente == OVentes.PhaseDeVente.CodeCassier;
			vRecherche.Enabled = vente;
			vDetvte.Enabled = vente;
			vReglement.Enabled = vente;
			vNote.Enabled = vente;
			switch (PhaseDeVente)
			{
				case OVentes.PhaseDeVente.EnAttente: FocusControl = vNDebit; break;
				case OVentes.PhaseDeVente.CodeCassier: FocusControl = vCaissier; break;
				case OVentes.PhaseDeVente.Reglement: FocusControl = vReglement; break;
				default: FocusControl = vRecherche; break;
			}
		}
		#endregion
	}
}
