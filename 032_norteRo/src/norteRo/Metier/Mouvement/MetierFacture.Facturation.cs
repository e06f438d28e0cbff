using System;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Champs de la facture que la saisie d'une facture (015 PanelFacturationSociete) lit et change.
    /// </summary>
    public partial class MetierFacture
    {
        /// <summary>La facture de ce numéro, lue par le contexte.</summary>
        public static MetierFacture Charger(ContexteMetier Contexte, long No_Facture)
        {
            MetierFacture m = new MetierFacture();
            m.Load(Contexte, new ChampWhere("facture", "facture.no_facture = " + No_Facture));
            return m;
        }

        /// <summary>Magasin qui émet la facture ("" sans magasin).</summary>
        public string GetFactureNoMagasin() { return Texte(_Facture["no_magasin"]); }
        public void SetFactureNoMagasin(string No) { _Facture["no_magasin"] = Numero(No); }

        /// <summary>Magasin destinataire ("" sans).</summary>
        public string GetFactureNoMagasinE() { return Texte(_Facture["no_magasine"]); }
        public void SetFactureNoMagasinE(string No) { _Facture["no_magasine"] = Numero(No); }

        /// <summary>Société destinataire ("" sans).</summary>
        public string GetFactureNoSociete() { return Texte(_Facture["no_societe"]); }
        public void SetFactureNoSociete(string No) { _Facture["no_societe"] = Numero(No); }

        public string GetFactureNote() { return Texte(_Facture["note"]); }
        public void SetFactureNote(string Note) { _Facture["note"] = Note ?? ""; }

        private static string Texte(object Valeur)
        {
            return Valeur == null ? "" : Convert.ToString(Valeur);
        }

        private static object Numero(string No)
        {
            return string.IsNullOrEmpty(No) ? null : (object)Convert.ToInt64(No);
        }
    }
}
