using System.Collections.Generic;
using System.Windows.Forms;
using InfosReaders;
using LoadResources;
using obraVel;
using RepGestionSQL;

namespace Pririfen
{
    /// <summary>
    /// Les magasins de la base, un par ligne, avec le code qui les désigne dans les fichiers Pririfen
    /// (MapMagasin.Mapping) et, pour l'exportation, une case qui les retient.
    /// </summary>
    internal class GrilleMagasins : DataGridView
    {
        private readonly bool _AvecChoix;

        public GrilleMagasins(bool AvecChoix)
        {
            _AvecChoix = AvecChoix;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            if (AvecChoix)
                Columns.Add(new DataGridViewCheckBoxColumn { Name = "Choix", HeaderText = LoadPack.Translate("Exporter"), FillWeight = 20 });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Magasin", HeaderText = LoadPack.Translate("Magasin"), ReadOnly = true });
            Columns.Add(new DataGridViewTextBoxColumn { Name = "Mapping", HeaderText = LoadPack.Translate("Code Pririfen"), FillWeight = 40 });
        }

        /// <summary>Une ligne par magasin de la base, cochée s'il est dans Choisis, avec son code de Mapping.</summary>
        public void Charger(ICollection<string> Choisis, List<CronArgsPririfen.MapMagasin> Mapping)
        {
            Rows.Clear();
            foreach (InfosMagasin m in InfosMagasin.CreateFromBase(null, SqlConnectionsPool.Default, ""))
            {
                CronArgsPririfen.MapMagasin map = Mapping.Find(x => x.No_Magasin == m.NoMagasin);
                DataGridViewRow r = Rows[Rows.Add()];
                r.Tag = m.NoMagasin;
                if (_AvecChoix)
                    r.Cells["Choix"].Value = Choisis.Contains(m.NoMagasin);
                r.Cells["Magasin"].Value = m.ToString();
                r.Cells["Mapping"].Value = map == null ? "" : map.Mapping;
            }
        }

        /// <summary>Les numéros des magasins cochés.</summary>
        public List<string> Choisis()
        {
            List<string> res = new List<string>();
            foreach (DataGridViewRow r in Rows)
                if (_AvecChoix && true.Equals(r.Cells["Choix"].Value))
                    res.Add((string)r.Tag);
            return res;
        }

        /// <summary>Les magasins qui ont un code, ce code sans ses blancs.</summary>
        public List<CronArgsPririfen.MapMagasin> Mapping()
        {
            List<CronArgsPririfen.MapMagasin> res = new List<CronArgsPririfen.MapMagasin>();
            foreach (DataGridViewRow r in Rows)
            {
                string code = System.Convert.ToString(r.Cells["Mapping"].Value).Trim();
                if (code != "")
                    res.Add(new CronArgsPririfen.MapMagasin { No_Magasin = (string)r.Tag, Mapping = code });
            }
            return res;
        }
    }
}
