using System;
using System.Linq;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Réécrit tout le bloc des lignes de liaison d'un objet : les lignes de la table dont la colonne
    /// Colonne vaut celle des lignes données sont supprimées, puis les lignes données insérées.
    /// </summary>
    [Serializable]
    public class InstBlockLienMagic : Instruction
    {
        public readonly Fields[] Lignes;
        public readonly string Colonne;

        public InstBlockLienMagic(string Table, Fields[] Lignes, string Colonne)
            : base(Table)
        {
            this.Lignes = Lignes ?? new Fields[0];
            this.Colonne = Colonne;
        }

        internal override void RecoitCle(string Colonne, string Valeur)
        {
            if (!string.Equals(Colonne, this.Colonne, StringComparison.OrdinalIgnoreCase))
                return;
            foreach (Fields f in Lignes)
                if (string.IsNullOrEmpty(Field.ValeurSQL(f.ReturnObject(Colonne) == null ? null : f.ReturnObject(Colonne).Value)))
                    f.SetValue(Colonne, Valeur);
        }

        internal override string Appliquer(ContexteApplication Contexte)
        {
            string[] valeurs = Lignes.Select(f => f.ReturnObject(Colonne))
                .Select(c => c == null ? null : c.ValeurSQL()).Where(v => !string.IsNullOrEmpty(v)).Distinct().ToArray();
            if (valeurs.Length != 1)
                throw new ReplicationException(this, "bloc " + Table + " sans valeur unique de " + Colonne);
            Contexte.Supprimer(Table, Contexte.Identifiant(Colonne) + " = {0}", new object[] { valeurs[0] });
            foreach (Fields f in Lignes)
                Contexte.Inserer(Table, f);
            return null;
        }
    }
}
