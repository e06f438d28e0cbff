using RepGestionBase.Replication;

namespace GestionBase
{
    /// <summary>
    /// Instructions de suppression des lignes de la base (envoyées au réplicateur).
    /// </summary>
    public static partial class Delete
    {
        /// <summary>
        /// La journée de ventes No_EntVte : mise en quarantaine quand Quarantaine est donnée,
        /// sinon supprimée avec ses fonds de caisse.
        /// </summary>
        public static Instruction EntVte(string No_EntVte, string Quarantaine)
        {
            if (!string.IsNullOrEmpty(Quarantaine) && Quarantaine != "0")
                return new InstructionQuarantaine("entvte", No_EntVte, Quarantaine);
            InstructionDelete entvte = new InstructionDelete("entvte", No_EntVte);
            entvte.Instructions.Add(new InstDeleteLien("gestioncaisse", No_EntVte, "no_entvte"));
            return entvte;
        }
    }
}
