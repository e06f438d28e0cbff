// STAND-IN for the product's licence: it refuses. It holds no option, no specific, no date and no shop;
// no key, setting or date can make it pass.
using System;

namespace IOLicence
{
    /// <summary>Les options qu'une licence peut ouvrir.</summary>
    public enum IOLicenceOptions
    {
        PasswordTransfert,
        DevisCde,
        Gestion_Negoce,
        GestionMouvementDyn
    }

    /// <summary>
    /// STAND-IN : la licence du produit n'est pas reconstruite. Celle-ci refuse : elle ne tient aucune option,
    /// aucun spécifique, aucune date ni aucun magasin, et aucune clé, aucun réglage ni aucune date ne la fait
    /// passer. Les plug-ins qui demandent une option ou un spécifique ne se chargent donc pas.
    /// </summary>
    public class IOLicence
    {
        /// <summary>Identifiant de la licence : aucun.</summary>
        public string LicenceID
        {
            get { return ""; }
        }

        /// <summary>Nom du client de la licence : aucun.</summary>
        public string Name
        {
            get { return ""; }
        }

        /// <summary>Phrase secrète de la licence : aucune.</summary>
        public string Passphrase
        {
            get { return ""; }
        }

        /// <summary>Nombre de magasins ouverts par la licence : aucun.</summary>
        public int Magasins
        {
            get { return 0; }
        }

        /// <summary>Faux : la licence ne tient aucune option.</summary>
        public bool HaveOption(IOLicenceOptions Option)
        {
            return false;
        }

        /// <summary>La valeur d'une option : vide, la licence n'en tient aucune.</summary>
        public string GetOption(IOLicenceOptions Option)
        {
            return "";
        }

        /// <summary>Faux : la licence ne tient aucun spécifique.</summary>
        public bool HaveSpecific(string Specifique)
        {
            return false;
        }

        /// <summary>Vrai pour toute date : la licence ne tient aucune date de validité.</summary>
        public bool IsDisallowed(DateTime Date)
        {
            return true;
        }
    }

    /// <summary>Le genre d'un profil (colonne token de la table profil).</summary>
    public enum TokenKind
    {
        Aucun = 0,
        Administrateur = 1,
        Supervisor = 2,
        ChefDeRayon = 3,
        Vendeur = 4,
        Poste = 5,
        Patient = 6,
        /// <summary>Autre écriture de <see cref="Administrateur"/>.</summary>
        TOKEN_ADMIN = Administrateur,
        /// <summary>Autre écriture de <see cref="Supervisor"/>.</summary>
        TOKEN_DIRECTEUR = Supervisor,
        /// <summary>Autre écriture de <see cref="ChefDeRayon"/>.</summary>
        TOKEN_RESPO_STOCK = ChefDeRayon
    }

    /// <summary>Empreinte MD5 en hexadécimal.</summary>
    public static class Md5Hash
    {
        public static string HexaHash(byte[] Donnees)
        {
            using (System.Security.Cryptography.MD5 h = System.Security.Cryptography.MD5.Create())
                return Hexa(h.ComputeHash(Donnees));
        }

        internal static string Hexa(byte[] Empreinte)
        {
            return BitConverter.ToString(Empreinte).Replace("-", "").ToLowerInvariant();
        }
    }

    /// <summary>Empreinte SHA-1 en hexadécimal.</summary>
    public static class Sha1Hash
    {
        public static string HexaHash(byte[] Donnees)
        {
            using (System.Security.Cryptography.SHA1 h = System.Security.Cryptography.SHA1.Create())
                return Md5Hash.Hexa(h.ComputeHash(Donnees));
        }
    }
}
