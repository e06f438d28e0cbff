using System;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe membre
    /// </summary>
    public class LMembre : AMembre
    {
        /// <summary>
        /// The household object is created up front, so FamilleClient is never null even before a
        /// read.
        /// </summary>
        internal LFamilleClient _FamilleClient = new LFamilleClient();
        /// <summary>
        /// Espace mémoire de la famille client
        /// </summary>
        public LFamilleClient FamilleClient { get { return _FamilleClient; } }

        /// <summary>
        /// Marked NonWrited, so the photo sequence is loaded with the member but left out of
        /// writes.
        /// </summary>
        internal TSequencePhoto _SequencePhoto = new TSequencePhoto();
        /// <summary>
        /// Espace mémoire de la séquence photo
        /// </summary>
        [NonWrited]
        public TSequencePhoto SequencePhoto { get { return _SequencePhoto; } }

        public LMembre() : base() { }
        /// <summary>
        /// Récupérer les informations d'un membre par son numero
        /// </summary>
        /// <param name="No_Membre">Le numéro de membre</param>
        /// <param name="Source">La source de la requete</param>
        public static LMembre CreateToMembre(string No_Membre, SQLDirectReader Source)
        {
            // Traitment must be set before Read so the query runs through the caller's source.
            LMembre TM = new LMembre();
            TM.Traitment = Source;
            // The number is quoted as an SQL literal, so each single quote is doubled to keep it
            // inside the string; null is read as an empty number.
            TM.Read(string.Format("membre.no_membre = '{0}'", (No_Membre ?? "").Replace("'", "''")));
            return TM;
        }
        /// <summary>
        /// Récupérer les informations d'un membre par son numero de famille
        /// </summary>
        /// <param name="No_FamilleClient">Le numéro de famille</param>
        /// <param name="Source">La source de la requete</param>
        public static LMembre CreateToFamilleClient(string No_FamilleClient, SQLDirectReader Source)
        {
            LMembre TM = new LMembre();
            TM.Traitment = Source;
            // Only the member flagged as chef is matched, so a household gives at most its head,
            // not every member.
            TM.Read(string.Format("membre.no_familleclient = '{0}' AND membre.chef = 'true'", (No_FamilleClient ?? "").Replace("'", "''")));
            return TM;
        }
        /// <summary>
        /// Récupérer les informations d'un membre par son numero de debit
        /// </summary>
        /// <param name="No_EntVte">Le numéro d'entête de vente</param>
        /// <param name="N_Debit">Le numéro de débit</param>
        /// <param name="Source">La source de la requete</param>
        public static LMembre CreateToVente(string No_EntVte, string N_Debit, SQLDirectReader Source)
        {
            LMembre TM = new LMembre();
            TM.Traitment = Source;
            // The member is the one of the card of the header's ticket with this debit number,
            // looked up with both numbers as parameters; a ticket without a card gives no member.
            object No_Membre;
            using (System.Data.IDbCommand Cmd = Source.SQLConnection.CreateCommand())
            {
                Cmd.CommandText = "SELECT c.no_membre FROM ligvte AS l JOIN carte AS c ON(c.no_carte = l.no_carte) WHERE l.no_entvte = CAST(@p0 AS bigint) AND l.n_debit = CAST(@p1 AS bigint)";
                SQLDirectReader.Parametres(Cmd, No_EntVte, N_Debit);
                No_Membre = Cmd.ExecuteScalar();
            }
            TM.Read(string.Format("membre.no_membre in ({0})", No_Membre is long ? No_Membre : "NULL"));
            return TM;
        }
    }
}
