namespace DesignProgress
{
    /// <summary>
    /// Écriture enchaînée d'un traitement : t.OnDo(travail).OnEnd(issue).BeginExecute(fenêtre).
    /// </summary>
    public static class TraitmentOn
    {
        /// <summary>Ajoute Travail au traitement (TraitmentProc) et rend le traitement.</summary>
        public static Traitment OnDo(this Traitment Traitement, Traitment.TraitmentEventHandler Travail)
        {
            Traitement.TraitmentProc += Travail;
            return Traitement;
        }

        /// <summary>Ajoute Issue à la fin du traitement (TraitmentComplete) et rend le traitement.</summary>
        public static Traitment OnEnd(this Traitment Traitement, Traitment.TraitmentCompleteEventHandler Issue)
        {
            Traitement.TraitmentComplete += Issue;
            return Traitement;
        }
    }
}
