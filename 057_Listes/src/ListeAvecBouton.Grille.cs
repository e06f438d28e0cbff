using System;
using System.Collections.Generic;
using System.Globalization;

namespace Listes
{
    public partial class ListeAvecBouton
    {
        /// <summary>Une construction de la liste commence : les lignes vont être remplies.</summary>
        public event EventHandler ApresGenerationList;
        /// <summary>Construit les lignes dans un traitement (remplace ThreadStart quand il est donné).</summary>
        public event PAppelTraitement AppelTraitement;

        /// <summary>Remplit les lignes par AppelTraitement s'il est donné, sinon par ThreadStart.</summary>
        private void RemplitLignes(ref BListViewItem Selection, BListViewItemCollection Items)
        {
            if (ApresGenerationList != null) ApresGenerationList(this, EventArgs.Empty);
            if (AppelTraitement != null)
            {
                DesignProgress.Traitment t = new DesignProgress.Traitment();
                AppelTraitement(t, t.Stats, ref Selection, Items);
            }
            else if (ThreadStart != null) ThreadStart(ref Selection, Items);
        }

        /// <summary>Textes des cases de grille (tailles).</summary>
        public static class ChampsGrille
        {
            /// <summary>
            /// Bulle d'une taille : disponibilités vrac et colis (type et date) quand la taille se livre
            /// en vrac, sinon colis seul ; date de mise en place.
            /// </summary>
            public static string InfoBulle(int DispoVrac, int DispoPack, DateTime? DateDispoVrac, DateTime? DateDispoPack, DateTime? DateMEP, bool VracTaille)
            {
                List<string> l = new List<string>();
                if (VracTaille) l.Add(Ligne("Disponibilité vrac", DispoVrac, DateDispoVrac));
                l.Add(Ligne("Disponibilité colis", DispoPack, DateDispoPack));
                if (DateMEP.HasValue) l.Add(LoadResources.LoadPack.Translate("Mise en place") + " : " + DateMEP.Value.ToString("d", CultureInfo.CurrentCulture));
                return string.Join(Environment.NewLine, l.ToArray());
            }

            private static string Ligne(string Titre, int Dispo, DateTime? Date)
            {
                string s = LoadResources.LoadPack.Translate(Titre) + " : " + Dispo.ToString(CultureInfo.CurrentCulture);
                return Date.HasValue ? s + " (" + Date.Value.ToString("d", CultureInfo.CurrentCulture) + ")" : s;
            }
        }
    }
}
