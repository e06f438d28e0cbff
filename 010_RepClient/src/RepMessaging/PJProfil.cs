using System;
using TemplateObjet;

namespace RepClient.RepMessaging
{
    /// <summary>
    /// NbBlockTotal starts at -1, which stands for a total not yet known, since the value 0 could
    /// be a real count.
    /// </summary>
    public class PJProgress
    {
        public int NbBlockDone = 0;
        public string No_PieceJointe = "";
        public int NbBlockTotal = -1;
        public string Erreur = "";
    }

    /// <summary>
    /// Ce document regroupe les informations permettant à RepClient de reprendre l'état auquel il en était à l'envoi des documents.
    /// <para>Le pointeur traduit l'opération en cours.</para>
    /// </summary>
    public class PJProfil : SerializableXml<PJProfil>
    {
        /// <summary>Champ utilisé comme discriminant pour les LockOperation</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string No_Profil = "";

        public PJProgress PieceJointe;

        public bool Pause = false;

        /// <summary>
        /// Tries, ErrorWait and ErrorDate are ignored by XML serialization, so they start over from
        /// their defaults each time the profile is loaded.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Tries = 0;

        [System.Xml.Serialization.XmlIgnore]
        public bool ErrorWait = false;

        [System.Xml.Serialization.XmlIgnore]
        public DateTime ErrorDate = DateTime.Now;
    }

    /// <summary>
    /// Ce document regroupe les informations permettant à RepClient de reprendre l'état auquel il en était à l'envoi des documents.
    /// <para>Le pointeur traduit l'opération en cours.</para>
    /// </summary>
    public class PJProgression : SerializableXml<PJProgression>
    {
        /// <summary>
        /// Holds one saved state per profile, and the whole set is stored as one XML document.
        /// </summary>
        public PJProfil[] Progressions;
    }
}
