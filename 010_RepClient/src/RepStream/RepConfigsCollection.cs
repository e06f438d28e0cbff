using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using NetworkLayer.Utilitaires;

namespace RepClient
{
    /// <summary>
    /// Réglages d'un service de réplication (un élément de repdconf.xml).
    /// </summary>
    public class RepConfig
    {
        public string HostName = "";
        /// <summary>Port où le service attend ses clients.</summary>
        public short ListenPort;
        /// <summary>Vrai pour le réplicateur maître (TLR).</summary>
        public bool IsMasterRep;
        /// <summary>Dossier des outils de sauvegarde de la base (bin de PostgreSQL).</summary>
        public string BddSaveUtilities = "";

        /// <summary>Base de données du service, en lecture-écriture.</summary>
        [XmlIgnore]
        public VNWURL SQLServerURL = new VNWURL();
        /// <summary>Base de données du service, en lecture seule.</summary>
        [XmlIgnore]
        public VNWURL SQLServerROURL = new VNWURL();

        [XmlElement("SQLServerURL")]
        public string SQLServerURLText
        {
            get { return SQLServerURL.ToString(); }
            set { SQLServerURL = VNWURL.FromString(value); }
        }

        [XmlElement("SQLServerROURL")]
        public string SQLServerROURLText
        {
            get { return SQLServerROURL.ToString(); }
            set { SQLServerROURL = VNWURL.FromString(value); }
        }
    }

    /// <summary>
    /// Fichier de configuration des services de réplication (repdconf.xml).
    /// </summary>
    [XmlRoot("RepConfigs")]
    public class RepConfigsCollection
    {
        [XmlElement("RepService")]
        public List<RepConfig> RepServices = new List<RepConfig>();

        public static RepConfigsCollection LoadFromXmlFile(string FileName)
        {
            using (StreamReader reader = new StreamReader(FileName))
                return (RepConfigsCollection)new XmlSerializer(typeof(RepConfigsCollection)).Deserialize(reader);
        }

        public void SaveToXmlFile(string FileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileName)));
            using (StreamWriter writer = new StreamWriter(FileName))
                new XmlSerializer(typeof(RepConfigsCollection)).Serialize(writer, this);
        }
    }
}
