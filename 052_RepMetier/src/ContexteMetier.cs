using System;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;

namespace RepGestionBase
{
    /// <summary>
    /// Contexte des objets métier : la base (Pool, connexion), la progression, l'utilisateur, le magasin
    /// et la caisse de ce poste, et les écritures par le réplicateur local.
    /// </summary>
    public partial class ContexteMetier : ContexteReplicateur
    {
        /// <summary>
        /// Magasin et caisse au nom desquels le poste écrit.
        /// </summary>
        public string RepNoMagasin = "";
        public int RepCaisse;

        public ContexteMetier(ProgressTraitment ProgressTraitment, ISqlConnectionsPool Pool)
            : base(ProgressTraitment, Pool)
        {
        }

        /// <summary>
        /// Envoie les instructions au réplicateur local ; la priorité et le genre de travail servaient à
        /// ordonner la file vers les autres sites, qui n'est pas reconstruite.
        /// </summary>
        public NoReturns SendToReplicateur(Instructions Instructions, Enum Priorite, Enum TypeTravail)
        {
            return SendToReplicateur(Instructions);
        }

        public NoReturns SendToReplicateur(Instructions Instructions, Enum Priorite, Enum TypeTravail, string[] No_Magasins)
        {
            return SendToReplicateur(Instructions);
        }

        public NoReturns SendToReplicateur(Instruction Instruction, Enum Priorite, Enum TypeTravail)
        {
            return SendToReplicateur(Instruction);
        }
    }
}
