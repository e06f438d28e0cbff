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
    public partial class ContexteMetier : ContexteReplicateur, TemplateObjet.ParamsControl.IContexteMetier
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
            Compteur += Instructions.Count;
            return SendToReplicateur(Instructions);
        }

        public NoReturns SendToReplicateur(Instructions Instructions, Enum Priorite, Enum TypeTravail, string[] No_Magasins)
        {
            Compteur += Instructions.Count;
            return SendToReplicateur(Instructions);
        }

        public NoReturns SendToReplicateur(Instruction Instruction, Enum Priorite, Enum TypeTravail)
        {
            Compteur++;
            return SendToReplicateur(Instruction);
        }

        /// <summary>
        /// Envoie le travail (ses instructions) au réplicateur local.
        /// </summary>
        public NoReturns SendToReplicateur(RepJob Job)
        {
            Compteur += Job.Instructions.Count;
            Resoudre(Job.Instructions);
            return SendToReplicateur(Job.Instructions);
        }

        private readonly System.Collections.Generic.Dictionary<string, string> _Magiques = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Note le numéro écrit de la ligne repérée par Magic (lignes des objets métier sauvés par ce
        /// contexte).
        /// </summary>
        public void NoteMagic(MagicNumber Magic, string No_Interne)
        {
            if (Magic != null && !string.IsNullOrEmpty(No_Interne))
                _Magiques[Magic.ToString()] = No_Interne;
        }

        /// <summary>
        /// Les champs magiques sans valeur prennent le numéro noté de leur ligne.
        /// </summary>
        private void Resoudre(Instructions Instructions)
        {
            foreach (Instruction i in Instructions)
            {
                InstructionIU iu = i as InstructionIU;
                if (iu != null)
                    foreach (Field f in iu.Fields)
                    {
                        MagicField m = f as MagicField;
                        string no;
                        if (m != null && string.IsNullOrEmpty(m.ValeurSQL()) && _Magiques.TryGetValue(m.MagicID, out no))
                            m.Value = no;
                    }
                Resoudre(i.Instructions);
            }
        }

        /// <summary>
        /// Nombre d'instructions que ce contexte a envoyées au réplicateur par les objets métier.
        /// </summary>
        public int Compteur;
    }
}
