using System;
using TemplateObjet;

namespace EditionsSpec.FactureTraCumulee
{
    /// <summary>
    /// Options de la facture de transferts cumulés : période (dates des transferts, bornes comprises),
    /// magasins émetteur et receveur ("" : tous), prix de vente plutôt que d'achat.
    /// </summary>
    [Serializable]
    public class FactureTransfertCumuleeOptions : SerializableXml<FactureTransfertCumuleeOptions>
    {
        public DateTime DateDebut = DateTime.Today.AddDays(1 - DateTime.Today.Day);
        public DateTime DateFin = DateTime.Today;
        public string NoMagasinEmetteur = "";
        public string NoMagasinReceveur = "";
        public bool PrixVente;
    }
}
