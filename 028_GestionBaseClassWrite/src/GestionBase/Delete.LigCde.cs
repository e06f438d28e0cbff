using RepGestionBase.Replication;

namespace GestionBase
{
    public static partial class Delete
    {
        /// <summary>
        /// La ligne de commande No_LigCde : mise en quarantaine quand Quarantaine est donnée,
        /// sinon supprimée avec ses détails (detcde).
        /// </summary>
        public static Instruction SuppLigCde(string No_LigCde, string Quarantaine)
        {
            if (!string.IsNullOrEmpty(Quarantaine) && Quarantaine != "0")
                return new InstructionQuarantaine("ligcde", No_LigCde, Quarantaine);
            InstructionDelete ligne = new InstructionDelete("ligcde", No_LigCde);
            ligne.Instructions.Add(new InstDeleteLien("detcde", No_LigCde, "no_ligcde"));
            return ligne;
        }
    }
}
