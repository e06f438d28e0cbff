using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Numéro d'une ligne écrite par le réplicateur.
    /// </summary>
    [Serializable]
    public class NoReturn
    {
        public string Table;
        public string No_Interne;

        /// <summary>
        /// Donnée libre de l'appelant (non transmise).
        /// </summary>
        [XmlIgnore]
        public object Tag;

        public NoReturn()
        {
        }

        public NoReturn(string Table, string No_Interne)
        {
            this.Table = Table;
            this.No_Interne = No_Interne;
        }
    }

    /// <summary>
    /// Numéros des lignes écrites par un lot, dans l'ordre ; rendus par le réplicateur (en XML dans
    /// le message de réponse).
    /// </summary>
    [Serializable]
    public class NoReturns : TemplateObjet.SerializableXml<NoReturns>
    {
        public List<NoReturn> Retours = new List<NoReturn>();

        public void Add(NoReturn NoReturn)
        {
            if (NoReturn != null)
                Retours.Add(NoReturn);
        }

        public void Add(NoReturns NoReturns)
        {
            if (NoReturns != null)
                Retours.AddRange(NoReturns.Retours);
        }

        public int Count
        {
            get { return Retours.Count; }
        }

        /// <summary>
        /// Premier numéro écrit dans la table, "" s'il n'y en a pas.
        /// </summary>
        public string ReturnNo_Interne(string Table)
        {
            NoReturn r = ReturnNoReturn(Table);
            return r == null ? "" : r.No_Interne;
        }

        public List<string> ReturnNo_Internes(string Table)
        {
            return Retours.Where(r => string.Equals(r.Table, Table, StringComparison.OrdinalIgnoreCase)).Select(r => r.No_Interne).ToList();
        }

        public NoReturn ReturnNoReturn(string Table)
        {
            return Retours.FirstOrDefault(r => string.Equals(r.Table, Table, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Un lot d'instructions à appliquer ensemble.
    /// </summary>
    public class Operation
    {
        public Instructions Instructions = new Instructions();
        public string[] No_Magasins = new string[0];

        /// <summary>
        /// Applique le lot à la base de la connexion dans une transaction et rend les numéros écrits ;
        /// une instruction en échec annule le lot (ReplicationException).
        /// </summary>
        public NoReturns TraitementOperation(System.Data.IDbConnection Connexion)
        {
            return ContexteApplication.Appliquer(Connexion, null, Instructions);
        }

        /// <summary>
        /// Applique le lot par le contexte (dans sa transaction s'il en a ouvert une).
        /// </summary>
        public NoReturns TraitementOperation(ContexteReplicateur Contexte)
        {
            return Contexte.SendToReplicateur(Instructions);
        }

        /// <summary>
        /// Applique le lot dans une transaction déjà ouverte (que l'appelant valide ou annule).
        /// </summary>
        public NoReturns TraitementOperation(System.Data.IDbConnection Connexion, System.Data.IDbTransaction Transaction)
        {
            return ContexteApplication.Appliquer(Connexion, Transaction, Instructions);
        }
    }
}
