using System;
using System.Collections.Generic;
using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>
    /// Instructions de mise à jour des lignes de la base (envoyées au réplicateur).
    /// </summary>
    public static partial class Update
    {
        /// <summary>
        /// La journée de ventes No_EntVte (date, magasin, caisse, libellé) et ses fonds de caisse :
        /// une ligne gestioncaisse existante prend son nouveau montant, une monnaie sans ligne en
        /// reçoit une, rattachée à la journée.
        /// </summary>
        public static Instruction EntVte(string No_EntVte, DateTime Date_Vte, string No_Magasin, int Caisse, string Libelle, List<ChampsFondCaisse> FondCaisses)
        {
            InstructionUpdate entvte = new InstructionUpdate("entvte", new Field[]
            {
                new Field("date_vte", Date_Vte.Date),
                new Field("no_magasin", No_Magasin),
                new Field("caisse", Caisse),
                new Field("libelle", Libelle ?? "")
            }, No_EntVte);
            foreach (ChampsFondCaisse fond in FondCaisses ?? new List<ChampsFondCaisse>())
            {
                if (string.IsNullOrEmpty(fond.No_GestionCaisse))
                    entvte.Instructions.Add(Add.GestionCaisse(fond));
                else
                    entvte.Instructions.Add(new InstructionUpdate("gestioncaisse", new Field("fondcaisse", fond.FondCaisse), fond.No_GestionCaisse));
            }
            return entvte;
        }
    }
}
