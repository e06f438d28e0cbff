using System;
using System.Collections.Generic;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Une facture (table facture) : son genre, le magasin qui l'émet, son destinataire (un
    /// magasin, no_magasine, ou une société, no_societe) et sa note.
    /// </summary>
    public partial class MetierFacture : CMetier
    {
        /// <summary>Destinataire d'une facture.</summary>
        public enum TypeRecepteur
        {
            Aucun = 0,
            Magasin = 1,
            Societe = 2
        }

        private TClassTable _Facture;

        public MetierFacture()
        {
            TransactionClient = true;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Facture = new TClassTable(Parent, new TRefTable("facture"), ContexteCMetier);
            _Facture.SetLecture("note", "");
            _Facture.SetLecture("type", (int)TypeFacture.Vente);
            _Facture.SetLecture("typerecepteur", (int)TypeRecepteur.Aucun);
            return new TClassTable[] { _Facture };
        }

        /// <summary>Numéro de la facture (null avant sa sauvegarde).</summary>
        public long? GetFactureNoFacture()
        {
            return _Facture.No_Interne == "" ? (long?)null : Convert.ToInt64(_Facture.No_Interne);
        }

        /// <summary>Le destinataire d'après les numéros portés (société d'abord), gardé dans typerecepteur.</summary>
        public TypeRecepteur GetFactureTypeRecepteur()
        {
            TypeRecepteur t = _Facture["no_societe"] != null ? TypeRecepteur.Societe
                : _Facture["no_magasine"] != null ? TypeRecepteur.Magasin : TypeRecepteur.Aucun;
            if (Convert.ToInt32(_Facture["typerecepteur"]) != (int)t)
                _Facture["typerecepteur"] = (int)t;
            return t;
        }

        /// <summary>La facture doit avoir un destinataire (erreur 1) et un magasin émetteur (erreur 2).</summary>
        [ErreurAttribut("1 : pas de destinataire\r\n2 : pas de magasin émetteur")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> l = new List<int>();
            if (GetFactureTypeRecepteur() == TypeRecepteur.Aucun)
                l.Add(1);
            if (_Facture["no_magasin"] == null)
                l.Add(2);
            return l;
        }

        /// <summary>Ecrit la seule note d'une facture déjà émise (le reste d'une facture ne change plus).</summary>
        public void SauvegardeNote(ContexteMetier ContexteMetier)
        {
            if (IsCreation() || !_Facture.GetIsModifDonnee("note"))
                return;
            ContexteMetier.SendToReplicateur(new RepGestionBase.Replication.InstructionUpdate("facture",
                new RepGestionBase.Replication.Field("note", _Facture["note"]), _Facture.No_Interne));
        }
    }
}
