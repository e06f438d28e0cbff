using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using RepGestionSQL;

namespace LanveTo
{
    /// <summary>
    /// Les magasins à cocher pour un bon multi-magasins. Les magasins forcés (ceux qui ont déjà des
    /// mouvements) restent cochés.
    /// </summary>
    public class AvMultiMag : UserControl
    {
        private class DonneeMag
        {
            public long No_Magasin;
            public int Code_Magasin;
            public string Nom = "";
            public long? No_Monnaies;

            public override string ToString()
            {
                return Code_Magasin + " " + Nom;
            }
        }

        private readonly CheckedListBox _Liste = new CheckedListBox();
        private List<DonneeMag> _Magasins = new List<DonneeMag>();
        private readonly HashSet<long> _Forces = new HashSet<long>();
        private readonly HashSet<long> _Coches = new HashSet<long>();
        private bool _Genere;

        /// <summary>La liste des magasins vient d'être lue.</summary>
        public event EventHandler BrowseGenerated;
        /// <summary>Un magasin a été coché ou décoché.</summary>
        public event EventHandler EvChangeSelection;

        /// <summary>Le filtre auquel le choix est lié (aucun : null).</summary>
        public object LiaisonFiltre { get; set; }

        public AvMultiMag()
        {
            _Liste.Dock = DockStyle.Fill;
            _Liste.CheckOnClick = true;
            _Liste.ItemCheck += _Liste_ItemCheck;
            Controls.Add(_Liste);
        }

        private void _Liste_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            DonneeMag d = _Magasins[e.Index];
            if (e.NewValue != CheckState.Checked && _Forces.Contains(d.No_Magasin))
            {
                e.NewValue = CheckState.Checked;
                return;
            }
            if (e.NewValue == CheckState.Checked) _Coches.Add(d.No_Magasin);
            else _Coches.Remove(d.No_Magasin);
            EvChangeSelection?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!_Genere) GeneListe();
        }

        /// <summary>Lit les magasins de la base (les coches sont gardées) puis lève BrowseGenerated.</summary>
        public void GeneListe()
        {
            List<DonneeMag> lus = new List<DonneeMag>();
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection c = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_magasin, code_magasin, nom, no_monnaies FROM magasin ORDER BY code_magasin, no_magasin";
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            lus.Add(new DonneeMag
                            {
                                No_Magasin = Convert.ToInt64(r.GetValue(0)),
                                Code_Magasin = r.IsDBNull(1) ? 0 : Convert.ToInt32(r.GetValue(1)),
                                Nom = r.IsDBNull(2) ? "" : Convert.ToString(r.GetValue(2)).Trim(),
                                No_Monnaies = r.IsDBNull(3) ? (long?)null : Convert.ToInt64(r.GetValue(3))
                            });
                }
            }
            finally
            {
                pool.ReleaseConnection(c);
            }
            _Magasins = lus;
            _Genere = true;
            Affiche();
            BrowseGenerated?.Invoke(this, EventArgs.Empty);
        }

        private void Affiche()
        {
            _Liste.ItemCheck -= _Liste_ItemCheck;
            _Liste.BeginUpdate();
            _Liste.Items.Clear();
            foreach (DonneeMag d in _Magasins)
                _Liste.Items.Add(d, _Coches.Contains(d.No_Magasin) || _Forces.Contains(d.No_Magasin));
            _Liste.EndUpdate();
            _Liste.ItemCheck += _Liste_ItemCheck;
        }

        /// <summary>Ces magasins sont cochés et ne peuvent plus être décochés.</summary>
        public void ForceMagasin(IEnumerable<long> NoMagasins)
        {
            _Forces.Clear();
            foreach (long n in NoMagasins ?? new long[0])
            {
                _Forces.Add(n);
                _Coches.Add(n);
            }
            Affiche();
        }

        /// <summary>Coche ces magasins en plus de ceux qui le sont.</summary>
        public void IncludeListMags(IEnumerable<long> NoMagasins)
        {
            foreach (long n in NoMagasins ?? new long[0]) _Coches.Add(n);
            Affiche();
        }

        public void IncludeListMags(IEnumerable<string> NoMagasins)
        {
            IncludeListMags((NoMagasins ?? new string[0]).Select(s => Convert.ToInt64(s)));
        }

        /// <summary>Ne coche que ces magasins (et les magasins forcés).</summary>
        public void LoadListMags(IEnumerable<string> NoMagasins)
        {
            _Coches.Clear();
            IncludeListMags(NoMagasins);
        }

        /// <summary>Coche tous les magasins.</summary>
        public void SelectTousMagasin()
        {
            if (!_Genere) GeneListe();
            foreach (DonneeMag d in _Magasins) _Coches.Add(d.No_Magasin);
            Affiche();
        }

        /// <summary>Les numéros des magasins cochés, dans l'ordre de la liste.</summary>
        public List<long> GetNoMagains()
        {
            if (!_Genere) return _Coches.OrderBy(n => n).ToList();
            return _Magasins.Where(d => _Coches.Contains(d.No_Magasin)).Select(d => d.No_Magasin).ToList();
        }

        public List<string> GetListMags()
        {
            return GetNoMagains().Select(n => n.ToString()).ToList();
        }

        /// <summary>La monnaie de chaque magasin coché (null : celle de la base).</summary>
        public Dictionary<long, long?> GetListMagMonnnaies()
        {
            Dictionary<long, long?> r = new Dictionary<long, long?>();
            foreach (long n in GetNoMagains())
            {
                DonneeMag d = _Magasins.FirstOrDefault(x => x.No_Magasin == n);
                r[n] = d == null ? null : d.No_Monnaies;
            }
            return r;
        }

        /// <summary>
        /// Vrai (et l'erreur est montrée) quand aucun magasin n'est coché ou, avec UnSeul, quand il y
        /// en a plusieurs.
        /// </summary>
        public bool ControlSaisie(bool UnSeul)
        {
            int n = GetNoMagains().Count;
            if (n == 0 || (UnSeul && n > 1))
            {
                new VCtrlHotSpot(this, 150994955);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comme ControlSaisie(UnSeul), et les magasins cochés doivent tenir leurs comptes dans la
        /// monnaie No_Monnaies (vide : toutes les monnaies conviennent).
        /// </summary>
        public bool ControlSaisie(bool UnSeul, string No_Monnaies)
        {
            if (ControlSaisie(UnSeul)) return true;
            if (string.IsNullOrEmpty(No_Monnaies)) return false;
            foreach (KeyValuePair<long, long?> m in GetListMagMonnnaies())
            {
                if (Convert.ToString(m.Value) != No_Monnaies)
                {
                    new VCtrlHotSpot(this, 150994955);
                    return true;
                }
            }
            return false;
        }
    }
}
