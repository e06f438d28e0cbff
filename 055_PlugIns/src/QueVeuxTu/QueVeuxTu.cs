using System;
using System.Collections.Generic;

// Les réponses d'une recherche de code (QueVeuxTuTA) : dans cet assemblage, que tous ceux qui
// les lisent référencent déjà (norteRo, plus haut, n'est pas référencé par PlugIns).
namespace norteRo.QueVeuxTu
{
    /// <summary>Ce qu'une recherche ou un bouton demande de faire d'un code (drapeaux).</summary>
    [Flags]
    public enum TAction : long
    {
        Indeterminer = 0,
        Retour = 0x00000001,
        Solde = 0x00000002,
        Promo = 0x00001000,
        Defectueux = 0x00002000,
        Défectueux = Defectueux,
        SoldeP100 = 0x00008000,
        PromoP100 = 0x00010000,
        RemiseP100 = 0x00020000,
        P100 = 0x00040000,
        DefectueP100 = 0x00100000,
        AutoReg = 0x00200000,
        AutoRemiseP100 = 0x00400000,
        ReservationVente = 0x04000000,
        Relance = 0x08000000,
        ApresBon = 0x10000000,
        ModeReg = 0x20000000,
        ModeRegLower = 0x40000000,
        RetourImmediat = 0x80000000,
        RetourImmediatVente = 0x100000000,
        Autorise = 0x200000000,
        AChercheArticle = 0x400000000,
        Facteur = 0x800000000,
        RechercheCode = 0x1000000000,
        CreateCarte = 0x2000000000
    }

    /// <summary>Genre d'une réponse de recherche.</summary>
    public enum TypeInformation
    {
        Article,
        Bon,
        CarteInterne,
        Client,
        IsMembre,
        Reglement,
        SousFamille,
        Vendeur,
        Action_
    }

    /// <summary>Une réponse de recherche ; son genre dit sa classe.</summary>
    public class RetourRecherche
    {
        public TypeInformation TypeInformation;
    }

    /// <summary>Un client trouvé : par son numéro de membre ou par sa carte.</summary>
    public class RetourClient : RetourRecherche
    {
        public string No_Membre = "";
        public string No_Carte = "";

        public RetourClient()
        {
            TypeInformation = TypeInformation.Client;
        }
    }

    /// <summary>Une carte pré-payée (carte interne) reconnue à son code.</summary>
    public class RetourCarteInterne : RetourRecherche
    {
        public string Code = "";
        public string No_CP_Param = "";
        public string No_CP_Carte = "";
        /// <summary>Faux tant que la carte n'a pas été vendue (elle est alors à créer).</summary>
        public bool Vendue = false;
        public decimal Valeur = 0m;
        public bool Verrou = false;
        /// <summary>Mot de passe de la carte ("" : aucun).</summary>
        public string PW = "";
        public DateTime Date_Depart = DateTime.MinValue;
        /// <summary>Fin de validité (DateTime.MinValue : sans fin).</summary>
        public DateTime Date_Validite = DateTime.MinValue;
        /// <summary>Magasins où la carte vaut (vide : aucun).</summary>
        public List<string> No_Magasins = new List<string>();

        public RetourCarteInterne()
        {
            TypeInformation = TypeInformation.CarteInterne;
        }
    }
}
