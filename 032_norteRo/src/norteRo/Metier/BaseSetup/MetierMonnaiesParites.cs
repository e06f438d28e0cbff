using System;
using System.Data;
using RepGestionBase;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Une monnaie (table monnaies) et sa parité en vigueur à une date (table parites : parite,
    /// flag 1 = la monnaie vaut le montant de référence multiplié par la parité, 0 = divisé).
    /// </summary>
    public class MetierMonnaiesParites
    {
        private long _No_Monnaies;
        private string _Symbole = "";
        private decimal _Parite = 1;
        private int _Flag = 1;

        /// <summary>
        /// Conversion entre deux monnaies, arrondie à Decimales chiffres si l'appel n'en donne pas.
        /// </summary>
        public class Parite
        {
            private readonly MetierMonnaiesParites _Monnaie1;
            private readonly MetierMonnaiesParites _Monnaie2;
            private readonly int _Decimales;

            public Parite(MetierMonnaiesParites Monnaie1, MetierMonnaiesParites Monnaie2, int Decimales)
            {
                _Monnaie1 = Monnaie1;
                _Monnaie2 = Monnaie2;
                _Decimales = Decimales;
            }

            /// <summary>Montant de la monnaie 1 dans la monnaie 2 (inchangé s'il en manque une).</summary>
            public decimal Monnaie1ToMonnaie2(decimal Montant, int Decimales)
            {
                if (_Monnaie1 == null || _Monnaie2 == null)
                    return Montant;
                return _Monnaie2.ToConvert(Montant, _Monnaie1, Decimales < 0 ? _Decimales : Decimales);
            }

            /// <summary>Montant de la monnaie 2 dans la monnaie 1 (inchangé s'il en manque une).</summary>
            public decimal Monnaie2ToMonnaie1(decimal Montant, int Decimales)
            {
                if (_Monnaie1 == null || _Monnaie2 == null)
                    return Montant;
                return _Monnaie1.ToConvert(Montant, _Monnaie2, Decimales < 0 ? _Decimales : Decimales);
            }
        }

        /// <summary>
        /// Lit la monnaie No_Monnaies et la parité en vigueur à Date (parité 1 si aucune) ; null si
        /// la monnaie n'existe pas.
        /// </summary>
        public static MetierMonnaiesParites LoadFromParite(ContexteMetier Contexte, long No_Monnaies, DateTime Date)
        {
            MetierMonnaiesParites m = null;
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT m.no_monnaies, m.nom, m.symbole, p.parite, p.flag FROM monnaies AS m "
                    + "LEFT JOIN LATERAL (SELECT parite, flag FROM parites WHERE parites.no_monnaies = m.no_monnaies "
                    + "AND (date_debut IS NULL OR date_debut <= @d) AND (date_fin IS NULL OR date_fin > @d) "
                    + "ORDER BY date_debut DESC NULLS LAST LIMIT 1) AS p ON true WHERE m.no_monnaies = @m";
                Parametre(cmd, "@m", No_Monnaies);
                Parametre(cmd, "@d", Date);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        m = new MetierMonnaiesParites();
                        m._No_Monnaies = Convert.ToInt64(r.GetValue(0));
                        m._Symbole = r.IsDBNull(2) ? "" : r.GetString(2);
                        m._Parite = r.IsDBNull(3) || r.GetDecimal(3) == 0 ? 1 : r.GetDecimal(3);
                        m._Flag = r.IsDBNull(4) ? 1 : Convert.ToInt32(r.GetValue(4));
                    }
                }
            }
            return m;
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }

        public long GetPariteNoMonnaies()
        {
            return _No_Monnaies;
        }

        public decimal GetPariteParite()
        {
            return _Parite;
        }

        public string GetPariteSymbole()
        {
            return _Symbole;
        }

        /// <summary>Montant de référence exprimé dans cette monnaie.</summary>
        private decimal DepuisReference(decimal Montant)
        {
            return (_Flag & 1) != 0 ? Montant * _Parite : Montant / _Parite;
        }

        /// <summary>Montant de cette monnaie exprimé dans la monnaie de référence.</summary>
        private decimal VersReference(decimal Montant)
        {
            return (_Flag & 1) != 0 ? Montant / _Parite : Montant * _Parite;
        }

        /// <summary>
        /// Convertit un montant de la monnaie Source dans celle-ci, arrondi à Decimales (Source
        /// null : montant déjà de référence).
        /// </summary>
        public decimal ToConvert(decimal Montant, MetierMonnaiesParites Source, int Decimales)
        {
            decimal reference = Source == null ? Montant : Source.VersReference(Montant);
            decimal r = Source != null && Source._No_Monnaies == _No_Monnaies ? Montant : DepuisReference(reference);
            return Math.Round(r, Math.Max(0, Decimales), MidpointRounding.AwayFromZero);
        }
    }
}
