using System;
using System.Collections.Generic;
using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>
    /// Instructions de création des lignes de la base (envoyées au réplicateur).
    /// </summary>
    public static partial class Add
    {
        /// <summary>
        /// Une journée de ventes (entvte) du magasin et de la caisse, avec une ligne de fond de
        /// caisse (gestioncaisse) par monnaie, rattachée à la journée créée.
        /// </summary>
        public static Instruction EntVte(DateTime Date_Vte, string No_Magasin, int Caisse, string Libelle, List<ChampsFondCaisse> FondCaisses)
        {
            InstructionInsert entvte = new InstructionInsert("entvte",
                new Field("date_vte", Date_Vte.Date),
                new Field("no_magasin", No_Magasin),
                new Field("caisse", Caisse),
                new Field("libelle", Libelle ?? ""));
            foreach (ChampsFondCaisse fond in FondCaisses ?? new List<ChampsFondCaisse>())
                entvte.Instructions.Add(GestionCaisse(fond));
            return entvte;
        }

        /// <summary>Le fond de caisse d'une monnaie ; la journée lui donne son no_entvte.</summary>
        internal static Instruction GestionCaisse(ChampsFondCaisse Fond)
        {
            return new InstructionInsert("gestioncaisse",
                new Field("fondcaisse", Fond.FondCaisse),
                new Field("no_monnaies", string.IsNullOrEmpty(Fond.No_Monnaies) ? null : Fond.No_Monnaies));
        }
    }
}
