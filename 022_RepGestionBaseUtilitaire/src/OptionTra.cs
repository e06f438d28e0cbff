using System.Collections.Generic;
using System.Data;
using DesignProgress;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Options des transferts entre deux magasins (table optiontra ; magasins vides : la règle par défaut).
    /// </summary>
    public class OptionTra
    {
        /// <summary>
        /// Options d'un couple de magasins.
        /// </summary>
        public class InfoTra
        {
            public string NoMagasinE = "";
            public string NoMagasinR = "";
            /// <summary>
            /// Les prix changent au transfert (coefficient sur le PA du bon).
            /// </summary>
            public bool UseChgPrix;
        }

        private readonly IParamsValues _Params;
        private readonly List<InfoTra> _Infos = new List<InfoTra>();

        public OptionTra(IParamsValues Params)
        {
            _Params = Params;
        }

        /// <summary>
        /// Lit les options de la base.
        /// </summary>
        public void Lecture(Traitment Source, ISqlConnectionsPool Pool)
        {
            _Infos.Clear();
            SQLDirectReader r = new SQLDirectReader(Pool, "SELECT no_magasind, no_magasinc, usechgprix FROM optiontra");
            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                    _Infos.Add(new InfoTra
                    {
                        NoMagasinE = d.IsDBNull(0) ? "" : d.GetValue(0).ToString(),
                        NoMagasinR = d.IsDBNull(1) ? "" : d.GetValue(1).ToString(),
                        UseChgPrix = !d.IsDBNull(2) && d.GetBoolean(2)
                    });
            };
            r.Execute(Source);
        }

        /// <summary>
        /// Les options de ce couple de magasins : la règle du couple, sinon celle de l'émetteur, sinon la
        /// règle par défaut (magasins vides), sinon aucune option.
        /// </summary>
        public InfoTra ReturnInfo(string NoMagasinE, string NoMagasinR)
        {
            NoMagasinE = NoMagasinE ?? "";
            NoMagasinR = NoMagasinR ?? "";
            return _Infos.Find(i => i.NoMagasinE == NoMagasinE && i.NoMagasinR == NoMagasinR)
                ?? _Infos.Find(i => i.NoMagasinE == NoMagasinE && i.NoMagasinR == "")
                ?? _Infos.Find(i => i.NoMagasinE == "" && i.NoMagasinR == "")
                ?? new InfoTra { NoMagasinE = NoMagasinE, NoMagasinR = NoMagasinR };
        }
    }
}
