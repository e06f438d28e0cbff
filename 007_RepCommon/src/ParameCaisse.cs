using System;
using System.Collections.Generic;
using TemplateObjet;

namespace RepCommon
{
    /// <summary>
    /// Journées de ventes à traiter (magasins, caisses, dates) et options de la mise à jour des ventes
    /// (paquet MAJVTE, tâche de remise à jour).
    /// </summary>
    [Serializable]
    public class ParameCaisse : SerializableXml<ParameCaisse>
    {
        /// <summary>
        /// Correction automatique des ventes pendant la mise à jour.
        /// </summary>
        public enum TOptionAuto
        {
            NonDefini = 0,
            Depot = 1,
            Correction = 2,
            Retour = 3,
            ControleCaisse = 4,
            EMLaPlaceNonExistant = 5,
            EnLocal = 6
        }

        public DateTime DateDeb = DateTime.Today;
        public DateTime DateFin = DateTime.Today;
        public List<string> ListMagasin = new List<string>();
        public int CaisseDeb;
        public int CaisseFin;
        public bool AllCaisse = true;
        public TOptionAuto OptionAuto = TOptionAuto.NonDefini;
        public string No_SousFamille = "";
        public List<int> ListMagasinTra = new List<int>();
        public bool Retour;
        public bool Lot;
        public bool Cloture;

        /// <summary>
        /// Journée, magasin et caisse du poste (ouverture d'une journée).
        /// </summary>
        public DateTime DateHJourdhui = DateTime.Now;
        public string NoMagasin = "";
        public int Caisse;
        public int CodeMagasin;
    }
}
