using System;
using LienSGBDM;

namespace LogApplicatif
{
    /// <summary>
    /// Liens du réplicateur de ce poste avec l'extérieur.
    /// </summary>
    [Flags]
    public enum LinkState
    {
        Aucun = 0,
        UseInternet = 1
    }

    /// <summary>
    /// Ce que le rapport de problème lit du réplicateur et que LienSGBDM ne donne pas (à y reporter).
    /// </summary>
    public static class LienReplicateur
    {
        extension(ReplicateurLocal Replicateur)
        {
            /// <summary>
            /// Le réplicateur de ce poste n'écrit que dans la base locale : la réplication vers d'autres
            /// sites et le serveur central n'est pas reconstruite, il n'a donc aucun lien Internet.
            /// </summary>
            public LinkState LinkState
            {
                get { return LinkState.Aucun; }
            }
        }

        extension(ReplicateurLocal.Poste Poste)
        {
            /// <summary>Numéro de la machine (celui du journal du programme).</summary>
            public int NUR
            {
                get { return logger.ULog.AppLog.NUR; }
            }
        }
    }
}
