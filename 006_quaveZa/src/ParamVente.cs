using System;
using System.Collections.Generic;
using System.ComponentModel;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;

namespace quaveZa
{
    /// <summary>
    /// Options de vente de la caisse : celles que garde le paramètre "optionvente" (fond de caisse,
    /// réglages des bons) et celles de la caisse elle-même. OptionVente est le jeu en vigueur.
    /// </summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<ParamVente>))]
    public class ParamVente : OptionsVente, ICloneable
    {
        /// <summary>Clé du paramètre qui garde les options de vente.</summary>
        public const string Cle = "optionvente";

        private static ParamVente _OptionVente;
        private static readonly object _Mutex = new object();

        /// <summary>Les options en vigueur ; les changer avec d'autres réglages du clavier tactile lève ChangementDeClavier.</summary>
        public static ParamVente OptionVente
        {
            get
            {
                lock (_Mutex)
                {
                    if (_OptionVente == null) _OptionVente = new ParamVente();
                    return _OptionVente;
                }
            }
            set
            {
                ParamVente ancien;
                lock (_Mutex)
                {
                    ancien = _OptionVente ?? new ParamVente();
                    _OptionVente = value ?? new ParamVente();
                }
                if (!ancien.MemeClavier(value ?? new ParamVente()) && ChangementDeClavier != null)
                    ChangementDeClavier(value, EventArgs.Empty);
            }
        }

        /// <summary>Levé quand les réglages du clavier tactile en vigueur changent.</summary>
        public static event EventHandler ChangementDeClavier;

        /// <summary>Met en vigueur les options que donnent les paramètres (celles par défaut s'ils n'en ont pas).</summary>
        public static void Charger(IParamsValues Params)
        {
            OptionVente = (Params == null ? null : Params.GetValue(Cle) as ParamVente) ?? new ParamVente();
        }

        #region Ticket et saisie
        /// <summary>Ce que montre une ligne de vente (masque de TypeAffichageVte).</summary>
        public int TypeAffichageVte = 0;
        /// <summary>Groupe de taxes des ventes (obligatoire pour ouvrir la caisse).</summary>
        public string TaxeVenteDefaut = "";
        public bool Promotion = false;
        public bool DetaxeFlottant = false;
        public bool DetaxeSup = false;
        public bool TauxFlottant = false;
        public bool DeviseSup = false;
        /// <summary>Mise à jour automatique du stock, et vente sans stock permise.</summary>
        public bool MajAuto = true;
        public bool Negatif = true;
        public bool Localisation = false;
        public bool ForceSaisieLocalisation = false;
        public bool RefuserLesArticleInexistant = false;
        public bool ForceLaSaisieDUnClient = false;
        public int LigneVente = 0;
        public int LigneCommande = 0;
        public int LigneDateCommande = 0;
        public string ListeDesMagasin = "";
        #endregion

        #region Remises et soldes
        /// <summary>Remise au plus de P100Remise % quand BP100Remise ; solde de même.</summary>
        public bool BP100Remise = false;
        public int P100Remise = 100;
        public bool BP100Solde = false;
        public int P100Solde = 100;
        public Arrondi ArrondiRemise = new Arrondi();
        public Arrondi ArrondiSolde = new Arrondi();
        #endregion

        #region Caissier et vendeur
        /// <summary>Vente ouverte sans code caissier, sous le caissier No_Caissier.</summary>
        public bool AutoCaissier = false;
        public string No_Caissier = "";
        public bool AutoVendeur = false;
        #endregion

        #region Fin de journée et remise en banque
        public bool GestionRemiseBanque = false;
        /// <summary>Remise en banque en aveugle : ErreurAveugle essais avant de montrer l'écart.</summary>
        public bool EnAveugle = false;
        public int ErreurAveugle = 3;
        public bool SortieZ = true;
        public bool SortieBanque = false;
        public bool Bons = false;
        public bool RemiseEs = false;
        public bool SortieBouillard = false;
        public bool Detailcaisse = false;
        public bool ClientBrouillard = false;
        public bool ZA4 = false;
        public bool DetailVendeur = false;
        public bool DocComptable = false;
        public bool SortieFeuilleJournee = false;
        public bool OpenTiroirFin = false;
        #endregion

        #region Clavier tactile
        /// <summary>Ouvre le clavier à l'écran avec la vente.</summary>
        public bool OpenClavier = false;
        /// <summary>Clavier tactile en bas et à droite, chacun par son numéro.</summary>
        public bool TactileBas = false;
        public string No_TactileBas = "";
        public bool TactileDroite = false;
        public string No_TactileDroite = "";
        #endregion

        private bool MemeClavier(ParamVente Autre)
        {
            return OpenClavier == Autre.OpenClavier && TactileBas == Autre.TactileBas && No_TactileBas == Autre.No_TactileBas
                && TactileDroite == Autre.TactileDroite && No_TactileDroite == Autre.No_TactileDroite;
        }

        /// <summary>Copie profonde (une vente garde les options de son ouverture).</summary>
        public object Clone()
        {
            return AutoObject.StaticClone(this);
        }

        public override string ToXml()
        {
            return SerializableXml.ToXml(this, typeof(ParamVente));
        }
    }
}
