using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AvForm.FormFlottante;
using Listes;
using LoadResources;
using RepGestionSQL;
using VegaControl;

namespace FicheStock
{
    /// <summary>
    /// Fiche stock : les onglets Magasins (commandes, réceptions, stocks et ventes par magasin et
    /// taille) et Critères (stocks et ventes par critère et taille) des modèles sélectionnés dans
    /// BrowseCritmod, sur la période choisie (vModeleSuivie) et le magasin choisi (CurrentMagasin).
    /// Chargée par son nom ("FicheStock.TabFicheStock, FicheStock") par les fenêtres de saisie.
    /// </summary>
    public partial class TabFicheStock : VUserControl, TemplateRecord.Block.ITabFicheStock
    {
        /// <summary>Le modèle montré a changé.</summary>
        public class EventInfo : EventArgs
        {
            public EventInfo(InfoModele Info)
            {
                InfoCurrentModele = Info;
            }

            public InfoModele InfoCurrentModele { get; private set; }
        }

        public delegate void PEventInfo(object sender, EventInfo e);

        /// <summary>Levé après chaque changement du modèle montré.</summary>
        public event PEventInfo EvEventInfo;

        /// <summary>Période de comptage des ventes et réceptions (ModeleSuivi).</summary>
        public ComboBox vModeleSuivie;
        /// <summary>Magasin de l'onglet Critères (case cochée : tous).</summary>
        public AvTextBox.AvMagasin CurrentMagasin;

        private readonly ConteneurTabForm vConteneur;
        private readonly VPanel vPanelHaut;
        private ListeAvecBouton _BrowseCritmod;
        private long[] _NoCritmods = new long[0];

        public TabFicheStock()
        {
            vPanelHaut = new VPanel();
            vPanelHaut.Dock = DockStyle.Top;
            vPanelHaut.Height = 26;
            vModeleSuivie = new ComboBox();
            vModeleSuivie.DropDownStyle = ComboBoxStyle.DropDownList;
            vModeleSuivie.Dock = DockStyle.Left;
            vModeleSuivie.Width = 220;
            foreach (ModeleSuivi m in Enum.GetValues(typeof(ModeleSuivi)))
                vModeleSuivie.Items.Add(m);
            vModeleSuivie.FormattingEnabled = true;
            vModeleSuivie.Format += delegate(object sender, ListControlConvertEventArgs e)
            {
                if (e.ListItem is ModeleSuivi) e.Value = LoadPack.Translate(Libelle((ModeleSuivi)e.ListItem));
            };
            vModeleSuivie.SelectedIndex = 0;
            vModeleSuivie.SelectedIndexChanged += delegate { Actualise(); };
            CurrentMagasin = new AvTextBox.AvMagasin();
            CurrentMagasin.Dock = DockStyle.Fill;
            CurrentMagasin.Checked = true;
            vPanelHaut.Controls.Add(CurrentMagasin);
            vPanelHaut.Controls.Add(vModeleSuivie);

            vConteneur = new ConteneurTabForm();
            vConteneur.Dock = DockStyle.Fill;
            vConteneur.AddTabForm(new Magasin());
            vConteneur.AddTabForm(new Critere());
            Controls.Add(vConteneur);
            Controls.Add(vPanelHaut);
        }

        /// <summary>Le libellé (attribut Description) d'une période.</summary>
        private static string Libelle(ModeleSuivi Mode)
        {
            object[] a = typeof(ModeleSuivi).GetField(Mode.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            return a.Length > 0 ? ((System.ComponentModel.DescriptionAttribute)a[0]).Description : Mode.ToString();
        }

        /// <summary>Les onglets de la fiche.</summary>
        public IEnumerable<TabForm> TabForms
        {
            get { return vConteneur.TabForms; }
        }

        /// <summary>Liste dont la sélection donne les modèles montrés.</summary>
        public ListeAvecBouton BrowseCritmod
        {
            get { return _BrowseCritmod; }
            set
            {
                if (_BrowseCritmod != null)
                {
                    _BrowseCritmod.SelectedIndexChanged -= BrowseCritmod_Change;
                    _BrowseCritmod.ApresConstructionListe -= BrowseCritmod_ApresConstruction;
                }
                _BrowseCritmod = value;
                if (_BrowseCritmod != null)
                {
                    _BrowseCritmod.SelectedIndexChanged += BrowseCritmod_Change;
                    _BrowseCritmod.ApresConstructionListe += BrowseCritmod_ApresConstruction;
                }
                Actualise();
            }
        }

        /// <summary>Colonne ajoutée (GetCustomData) qui porte le critmod de la ligne ; 0 : la référence de la ligne.</summary>
        public int PosCustomNoCritmods { get; set; }

        private void BrowseCritmod_Change(object sender, EventArgs e)
        {
            Actualise();
        }

        private void BrowseCritmod_ApresConstruction(object sender, EventBrowseArgs e)
        {
            Actualise();
        }

        /// <summary>Les critmods des modèles montrés (ceux de la dernière sélection non vide).</summary>
        public long[] GetNoCritmod()
        {
            return _NoCritmods;
        }

        /// <summary>Les critmods des lignes sélectionnées de BrowseCritmod.</summary>
        private long[] LitSelection()
        {
            List<long> r = new List<long>();
            if (_BrowseCritmod == null)
                return r.ToArray();
            foreach (int ligne in _BrowseCritmod.GetMultiSelect())
            {
                object v = (PosCustomNoCritmods > 0 && _BrowseCritmod is Browse.Browse)
                    ? ((Browse.Browse)_BrowseCritmod).GetCustomData(ligne, PosCustomNoCritmods)
                    : _BrowseCritmod.GetChampDeReference(ligne);
                if (v is IEnumerable && !(v is string))
                {
                    foreach (object o in (IEnumerable)v) Ajoute(r, o);
                }
                else
                    Ajoute(r, v);
            }
            return r.ToArray();
        }

        private static void Ajoute(List<long> Liste, object Valeur)
        {
            long no;
            if (Valeur != null && long.TryParse(Convert.ToString(Valeur, System.Globalization.CultureInfo.InvariantCulture), out no) && no > 0 && !Liste.Contains(no))
                Liste.Add(no);
        }

        /// <summary>
        /// Relit la sélection : avec au moins un modèle, les onglets reçoivent la fiche comme
        /// contexte (ils relisent leurs listes) puis EvEventInfo donne le premier modèle.
        /// </summary>
        public void Actualise()
        {
            long[] sel = LitSelection();
            if (sel.Length == 0)
                return;
            _NoCritmods = sel;
            vConteneur.ContextControl = this;
            if (EvEventInfo != null)
                EvEventInfo(this, new EventInfo(LitInfo(sel[0])));
        }

        /// <summary>Code, libellé, critère et collection du modèle du critmod.</summary>
        private static InfoModele LitInfo(long NoCritmod)
        {
            InfoModele info = new InfoModele();
            info.No_Critmod = NoCritmod;
            ISqlConnectionsPool pool = LienSGBDM.SGBDM.ListeConnexions;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT m.code_modele, m.libelle, c.libelle, co.libelle FROM critmod AS c "
                        + "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN collection AS co ON (co.no_collection = m.no_collection) "
                        + "WHERE c.no_critmod = @no";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "no";
                    p.Value = NoCritmod;
                    cmd.Parameters.Add(p);
                    using (IDataReader rd = cmd.ExecuteReader())
                    {
                        if (rd.Read())
                        {
                            info.Code = rd.IsDBNull(0) ? "" : rd.GetString(0);
                            info.Libelle = rd.IsDBNull(1) ? "" : rd.GetString(1);
                            info.Critere = rd.IsDBNull(2) ? "" : rd.GetString(2);
                            info.Collection = rd.IsDBNull(3) ? "" : rd.GetString(3);
                        }
                    }
                }
            }
            finally
            {
                pool.ReleaseConnection(c);
            }
            return info;
        }
    }
}
