/*
 * Answers currency questions across the stores held in InfoSaisieCdeRec.DicMagasins, a dictionary
 * keyed by store number. Methods for a single store swallow every exception, including a missing
 * key or an unset InfoSaisieCdeRec, and return 0, null or false instead. Methods that scan all
 * stores catch nothing, so InfoSaisieCdeRec must be set through the constructor or the property
 * before calling them. Two currencies count as the same when their GetPariteNoMonnaies values are
 * equal.
 */
using Mouvements.ReceptionSurCommande;
using norteRo.Metier.BaseSetup;
using TemplateObjet;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Mouvements.Utilitaires
{
    class CMagasins : AutoObject
    {
        private InfoSaisieCdeRec _InfoSaisieCdeRec;
        public InfoSaisieCdeRec InfoSaisieCdeRec
        {
            get { return _InfoSaisieCdeRec; }
            set { _InfoSaisieCdeRec = value; }
        }

        public CMagasins()
        {
        }

        public CMagasins(InfoSaisieCdeRec InfoSaisieCdeRec)
        {
            _InfoSaisieCdeRec = InfoSaisieCdeRec;
        }

        public CMagasin GetCMagasin(string no_mag)
        {
            // Stays null for an unknown store number, because the catch hides the key lookup
            // failure.
            CMagasin ret = null;
            try
            {
                ret = _InfoSaisieCdeRec.DicMagasins[no_mag];
            }
            catch
            {
            }
            return ret;
        }

        public bool IsThereAUniqueCurrency()
        {
            // The first store sets the reference currency; for currencies X, X, Y, the loop
            // returns false at the third store. With no stores, the loop never runs and the method
            // returns true.
            MetierMonnaiesParites current = null;
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                if (current == null)
                {
                    current = magasin.Monnaie;
                }
                else if (magasin.Monnaie.GetPariteNoMonnaies() != current.GetPariteNoMonnaies())
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsThereUniqueSecondCurrency()
        {
            MetierMonnaiesParites current = null;
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                // Stores without a secondary currency are skipped, so when no store has one the
                // method returns true.
                if (magasin.MonnaieSecondaire != null)
                {
                    if (current == null)
                    {
                        current = magasin.MonnaieSecondaire;
                    }
                    else if (magasin.MonnaieSecondaire.GetPariteNoMonnaies() != current.GetPariteNoMonnaies())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool IsThereASecondCurrency(string no_mag)
        {
            // Returns false both for a store that has no secondary currency and for an unknown
            // store.
            try
            {
                if (_InfoSaisieCdeRec.DicMagasins[no_mag].MonnaieSecondaire != null)
                    return true;
            }
            catch
            {
            }

            return false;
        }
        
        public bool IsThereAtLeastASecondCurrency()
        {
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                if (magasin.MonnaieSecondaire != null)
                    return true;
            }
            return false;
        }
        public void UpdateSecondCurrency(MetierMonnaiesParites newCurrency)
        {
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                // Stores whose secondary currency is null keep null, and every other store
                // receives the same newCurrency instance.
                if (magasin.MonnaieSecondaire != null)
                {
                    magasin.MonnaieSecondaire = newCurrency;
                }
            }
        }
        
        public decimal GetParite1(string no_mag)
        {
            try
            {
                return _InfoSaisieCdeRec.DicMagasins[no_mag].Monnaie.GetPariteParite();
            }
            catch
            {
            }
            // A zero here cannot be told apart from a real zero parity.
            return 0;
        }

        public decimal GetParite2(string no_mag)
        {
            try
            {
                CMagasin magasin = _InfoSaisieCdeRec.DicMagasins[no_mag];
                if (magasin.MonnaieSecondaire != null)
                {
                    return magasin.MonnaieSecondaire.GetPariteParite();
                }
            }
            catch
            {
            }
            // Also reached when the store exists but has no secondary currency.
            return 0;
        }

        public MetierMonnaiesParites GetMonnaie(string no_mag)
        {
            try
            {
                return _InfoSaisieCdeRec.DicMagasins[no_mag].Monnaie;
            }
            catch
            {
            }
            return null;
        }

        public MetierMonnaiesParites GetMonnaieSec(string no_mag)
        {
            try
            {
                CMagasin magasin = _InfoSaisieCdeRec.DicMagasins[no_mag];
                if (magasin.MonnaieSecondaire != null)
                {
                    return magasin.MonnaieSecondaire;
                }
            }
            catch
            {
            }
            return null;
        }
        public MetierMonnaiesParites GetUniqueCurrency()
        {
            // Returns the first store's currency in dictionary enumeration order. It stands for
            // all stores only once IsThereAUniqueCurrency has returned true.
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                return magasin.Monnaie;
            }
            return null;
        }

        public MetierMonnaiesParites GetUniqueSecondCurrency()
        {
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                // Returns the first non-null secondary currency, or null when no store has one.
                if (magasin.MonnaieSecondaire != null)
                    return magasin.MonnaieSecondaire;
            }
            return null;
        }

        public string GetUniqueSymbol()
        {
            // Uses the first store in enumeration order; the method returns an empty string when
            // there are no stores.
            foreach (CMagasin magasin in _InfoSaisieCdeRec.DicMagasins.Values)
            {
                return magasin.Monnaie.GetPariteSymbole();
            }
            return "";
        }
    }
}
