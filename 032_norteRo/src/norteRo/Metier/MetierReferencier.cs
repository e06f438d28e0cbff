using System;
using System.Collections.Generic;
using RepGestionBase;
using RepMetier;
using static RepCommon.Constantes;

namespace norteRo.Metier
{
    public class MetierReferencier : CMetier
    {
        TClassTable _Param_Referencier;

        public MetierReferencier()
        {
            base.TransactionClient = true;
            RepPriorities = RepPriorities.PRIORITY_NORMAL;
            base.EvApresSauvegardeAvantCommit += delegate { };
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // The table is kept in a field because every property reads and writes through it, so
            // NewClass must run before any property is used.
            _Param_Referencier = new RepMetier.TClassTable(Parent, new Ref_ParamReferencier(), ContexteCMetier);

            return new RepMetier.TClassTable[] { _Param_Referencier };
        }

        public long? NoParamReferencier
        {
            get { return (long?)_Param_Referencier["no_param_referencier"]; }
        }

        public long? NoFournisseur
        {
            get { return (long?)_Param_Referencier["no_fournisseur"]; }
            set { _Param_Referencier["no_fournisseur"] = value; }
        }

        public string DonneeXml
        {
            get { return (string)_Param_Referencier["donneexml"]; }
            set { _Param_Referencier["donneexml"] = value; }
        }

        public String Libelle
        {
            get { return (String)_Param_Referencier["libelle"]; }
            // The setter calls Trim on the value, so assigning null throws; the null check on
            // Libelle in ListCheckData only catches a label never assigned.
            set { _Param_Referencier["libelle"] = value.Trim().ToLower(); }
        }

        public static MetierReferencier LoadReferencier(ContexteMetier Contexte, long no_param_referencier)
        {
            MetierReferencier mr = new MetierReferencier();
            // The number is formatted straight into the where clause text; being a long it can
            // only yield digits and an optional minus sign.
            mr.Load(Contexte, new ChampWhere[] { new ChampWhere("param_referencier", string.Format("param_referencier"
            + ".no_param_referencier = {0}", no_param_referencier), "", "") });

            return mr;

        }

        /// <summary>
        /// Méthode appelé avant sauvegarde vérifiant la validité des infos
        /// à sauvegarder.
        /// </summary>
        /// <returns>La liste des codes d'erreurs levés si ces critères de
        /// validités sont bafoués. Voir documentation pour le détail de ces codes.
        /// </returns>
        [ErreurAttribut("1 : Aucun compte de banque rélié\r\n                         \r\n                         3 : Le libellé n'est pas saisie")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // An empty list means the record may be saved; codes 1 and 3 can both appear in the
            // same list.
            List<int> liste = new List<int>();
            
            if(NoFournisseur == null)
                liste.Add(1);
            // An empty or all-space label fails this check just as a null one does, since trimming
            // leaves an empty string rather than null.
            if(Libelle == null || Libelle.Trim().Length == 0)
                liste.Add(3);
            
             
            return liste;
        }

        private class Ref_ParamReferencier : TRefTable
        {
            public Ref_ParamReferencier()
                : base("param_referencier")
            {
                base.EvConstruction += delegate { };

            }
        }
    }
}
