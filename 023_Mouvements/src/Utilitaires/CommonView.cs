/*
 * Holds the price and quantity state of one article, keyed by store, criterion and size, and
 * computes price multipliers from it. CArticle carries purchase prices and quantities, and its two
 * quantity setters read the MaxStock and Qte_StockQte flags, so those flags should be set before
 * any quantity. GetTarification lazily creates a single CTarification for the article, which
 * divides its sale prices by the article's purchase prices to get rounded multipliers.
 * CritMagIndex and CritMagkey pair a criterion with a store, and MagCritTailleIndex adds the size.
 */
using Mouvements.Utilitaires;
using System;
using System.Collections.Generic;
using GestionBase.ClassWrite;

namespace Mouvements.Utilitaires
{
    class CArticle : TemplateObjet.AutoObject
    {
        public TLigCde LigCde;
        public TDetCde DetCde;
        public TLigMvt LigMvt;
        public TDetMvt DetMvt;
        public string No_Article;
        public decimal PAMP;
        public decimal PCF = 0;
        public decimal PA;
        public decimal PA_CdeMvt = 0;
        public decimal PCF_CdeMvt = 0;
        public decimal PA_CdeMvt2 = 0;
        public decimal PCF_CdeMvt2 = 0;
        public decimal PCF_M = 0;
        public decimal PA_M = 0;
        public decimal Pamp_M = 0;
        public decimal Pre_Pa_M = 0;
        public TLibTaille Taille;
        public bool Exists;
        public bool MaxStock;
        public bool Qte_StockQte;
        /// <summary>
        /// Written both by the Qte setter and by the Qte_Stock setter.
        /// </summary>
        private int _Qte;
        private int _Qte_Stock;
        public int Qte_Cde;
        public int Qte_CdeCli;
        public int Qte_Vte;
        public int QteGratuite;
        public string No_PaMonnaies = "";
        public Boolean PM = false;

        /// <summary>
        /// GetTarification only ever uses the empty-string key, so this holds at most one entry.
        /// </summary>
        private Dictionary<string, CTarification> _Tarifications = new Dictionary<string, CTarification>();

        public SCritMod Critmod;
        public CMagasin Magasin;

        public int Qte_Stock
        {
            get
            {
                return _Qte_Stock;
            }
            set
            {
                this._Qte_Stock = value;

                // This copies stock straight into _Qte and skips the MaxStock clamp in the Qte
                // setter.
                if (Qte_StockQte)
                {
                    _Qte = this._Qte_Stock;
                }
            }
        }

        public int Qte
        {
            get
            {
                return _Qte;
            }
            set
            {
                // The clamp reads the current Qte_Stock, so setting Qte before Qte_Stock uses the
                // old stock. With stock 5, a value of 8 gives 5 and a value of 3 gives 3. With
                // stock 0 or below, any value gives 0.
                if (MaxStock)
                {
                    if (value > Qte_Stock && Qte_Stock > 0)
                    {
                        this._Qte = Qte_Stock;
                    }
                    else if (Qte_Stock <= 0)
                    {
                        this._Qte = 0;
                    }
                    else
                    {
                        this._Qte = value;
                    }
                }
                else
                    this._Qte = value;
            }
        }
        

        public MagCritTailleIndex Index
        {
            get
            {
                // A new key is built on every read from the current Critmod, Taille and Magasin.
                return new MagCritTailleIndex(Critmod, Taille, Magasin);
            }
        }
        public CritMagIndex Key
        {
            get
            {
                return new CritMagIndex(Critmod, Magasin);
            }
        }

        public static DesignProgress.Traitment CreateTraitmentForGuessPrice()
        {

            DesignProgress.Traitment trtmt = new DesignProgress.Traitment();
            // The French text is shown to the user as the step's title and description.
            trtmt.Stats.AddStep(new TemplateObjet.ProgressStep("Recherche du prix optimal", "Le programme parcourt votre base de données à la recherche d'un prix cohérent pour ce nouvel article", false));
            return trtmt;
        }

        public CArticle()
        {

        }
        /// <summary>
        /// The pa argument goes into PCF, not PA, and other prices keep their defaults. The flags
        /// are set here so that later quantity assignments follow them.
        /// </summary>
        public CArticle(TLibTaille taille, SCritMod critmod, CMagasin magasin, decimal pa, string no_article, Boolean MaxStock, Boolean Qte_StockQte)
        {
            No_Article = no_article;
            Taille = taille;
            Critmod = critmod;
            Magasin = magasin;
            PCF = pa;
            this.MaxStock = MaxStock;
            this.Qte_StockQte = Qte_StockQte;
        }

        public override string ToString()
        {
            // Magasin, Critmod and Taille are dereferenced, so all three must be non-null here.
            return string.Format("Mag: {0} / Crit: {1} / Tai: {2}({3}) / Qte: {4}", Magasin.ToString(), Critmod.No_Interne, Taille.No_LibTaille, Taille.Libelle, Qte.ToString());
        }

        public CTarification GetTarification()
        {
            // The first call creates and stores the tarification, and later calls return that same
            // instance.
            if (_Tarifications.ContainsKey(""))
            {
                return _Tarifications[""];
            }
            else
            {
                CTarification tarification = new CTarification(this);
                _Tarifications.Add("", tarification);
                return tarification;
            }
                
        }

        /// <summary>
        /// Clé composite d'un article
        /// </summary>
        public struct MagCritTailleIndex
        {
            public SCritMod CritMod;
            public TLibTaille LibTaille;
            public CMagasin Magasin;

            public MagCritTailleIndex(SCritMod CritMod, TLibTaille LibTaille, CMagasin Magasin)
            {
                this.CritMod = CritMod;
                this.LibTaille = LibTaille;
                this.Magasin = Magasin;
            }

            public override string ToString()
            {
                return string.Format("Crit: {0} / Tai: {1} / Mag: {2}", this.CritMod.No_Interne, LibTaille.Libelle, Magasin.No_Magasin);
            }
        }
    }

    class CTarification : TemplateObjet.AutoObject
    {
        public CArticle Article;

        public decimal PV = 0;
        public decimal PV_CdeMvt = 0;
        public decimal PV_CdeMvt2 = 0;


        public CTarification()
        {

        }

        public CTarification(CArticle article)
        {
            Article = article;
        }

        /// <summary>
        /// Gives (PV_CdeMvt / PCF_CdeMvt) / CoefPA rounded to 2 decimals. For example, PV 30, PCF
        /// 10 and coefficient 1.5 give 3 / 1.5 = 2.00. A zero coefficient or PCF returns 0, and any
        /// exception, such as a null Article, is swallowed and also returns 0.
        /// </summary>
        public decimal MultNet(decimal CoefPA)
        {
            try
            {
                if (CoefPA != 0 && Article.PCF_CdeMvt != 0)
                {
                    return Math.Round((this.PV_CdeMvt / Article.PCF_CdeMvt) / (CoefPA),2);
                }
            }
            catch (Exception)
            {
                
            }
            return 0;
        }
        /// <summary>
        /// Same computation over the second price set, PV_CdeMvt2 and PCF_CdeMvt2.
        /// </summary>
        public decimal MultNet2(decimal CoefPA)
        {
            try
            {
                if (CoefPA != 0 && Article.PCF_CdeMvt2 != 0)
                {
                    return Math.Round((this.PV_CdeMvt2 / Article.PCF_CdeMvt2) / (CoefPA), 2);
                }
            }
            catch (Exception)
            {

            }
            return 0;
        }

        /// <summary>
        /// Type 1 selects the first price set, and any other value selects the second.
        /// </summary>
        public decimal MultNet(decimal CoefPA, int Type)
        {
            if (Type == 1)
                return MultNet(CoefPA);
            else
                return MultNet2(CoefPA);
        }



        public decimal MultBrut(int Type)
        {
            if (Type == 1)
                return MultBrut();
            else
                return MultBrut2();
        }

        /// <summary>
        /// Gives PV_CdeMvt / PCF_CdeMvt rounded to 2 decimals with Math.Round's default to-even
        /// rule. For example, 25 / 8 = 3.125 becomes 3.12. Unlike the CoefPA overloads, there is no
        /// try/catch, so a null Article throws.
        /// </summary>
        public decimal MultBrut()
        {
            if (Article.PCF_CdeMvt != 0)
            {
                return Math.Round((this.PV_CdeMvt / Article.PCF_CdeMvt),2);
            }
            else
                return 0;
        }

        public decimal MultBrut2()
        {
            if (Article.PCF_CdeMvt2 != 0)
            {
                return Math.Round((this.PV_CdeMvt2 / Article.PCF_CdeMvt2), 2);
            }
            else
                return 0;
        }

        public decimal MultNet(int Type)
        {
            if (Type == 1)
                return MultNet();
            else
                return MultNet2();
        }

        /// <summary>
        /// Divides by PA_CdeMvt, whereas MultNet(CoefPA) divides by PCF_CdeMvt, so the two net
        /// multipliers use different denominators.
        /// </summary>
        public decimal MultNet()
        {
            if (Article.PA_CdeMvt != 0)
            {
                return Math.Round((this.PV_CdeMvt / Article.PA_CdeMvt),2);
            }
            else
                return 0;
        }

        public decimal MultNet2()
        {
            if (Article.PA_CdeMvt2 != 0)
            {
                return Math.Round((this.PV_CdeMvt2 / Article.PA_CdeMvt2), 2);
            }
            else
                return 0;
        }
    }

    /// <summary>
    /// Clé composite d'un article
    /// </summary>
    struct CritMagIndex
    {
        /// <summary>
        /// Both the criterion and the store are null here, and so is the inner CritMagkey.
        /// </summary>
        public static CritMagIndex Defaut = new CritMagIndex(null, null);

        public const int TypeSaisie = 4; 

        public CritMagkey CritMagkey;
        public SCritMod Critmod;
        public CMagasin Magasin;

        public int Type;

        /// <summary>
        /// Type defaults to TypeSaisie, which is 4. CritMagkey is built from the same two
        /// arguments, but the fields are public, so the two can drift apart if changed afterwards.
        /// </summary>
        public CritMagIndex(SCritMod Critmod, CMagasin Magasin, int type = TypeSaisie)
        {
            this.Critmod = Critmod;
            this.Magasin = Magasin;
            this.CritMagkey = new CritMagkey(Critmod, Magasin);
            this.Type = type;
        }
    }
    /// <summary>
    /// Holds the same criterion and store pair as CritMagIndex, without the Type.
    /// </summary>
    struct CritMagkey
    {

        public static CritMagkey Defaut = new CritMagkey(null, null);
        

        public SCritMod Critmod;
        public CMagasin Magasin;

        public CritMagkey(SCritMod Critmod, CMagasin Magasin)
        {
            this.Critmod = Critmod;
            this.Magasin = Magasin;
        }
    }
}
