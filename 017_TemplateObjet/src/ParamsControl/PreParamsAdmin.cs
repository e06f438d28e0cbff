/*
 * Holds default settings as plain public fields in three groups: chart series colours, behaviour
 * options, and theme colours and fonts. Each new instance takes its values from the field
 * initializers, so labels passed through LoadResources.LoadPack.Translate are translated when the
 * object is built. Usage and tax options are stored as ints cast from the nested TypeUtilisation
 * and TypeTaxeTarification enums rather than as the enum types. PreParamsComportement also builds
 * a preset rounding set with two bounds, and PreParamsTheme shares one lazily created font across
 * its four font fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet.ParamsControl.TypeParametre;

namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Twelve fixed series colours, Colors0 to Colors11, exposed as mutable public fields; changing
    /// one on an instance affects only that instance.
    /// </summary>
    public class PreParamsGraphs
    {
        public Color Colors0 = Color.RoyalBlue;
        public Color Colors1 = Color.Red;
        public Color Colors2 = Color.Green;
        public Color Colors3 = Color.Orange;
        public Color Colors4 = Color.Violet;
        public Color Colors5 = Color.Maroon;
        public Color Colors6 = Color.Pink;
        public Color Colors7 = Color.Olive;
        public Color Colors8 = Color.Purple;
        public Color Colors9 = Color.Tan;
        public Color Colors10 = Color.Teal;
        public Color Colors11 = Color.Yellow;
    }

    public class PreParamsComportement
    {
        /// <summary>
        /// Three-state usage level whose integer values matter because many fields below store them
        /// as int: NonUtiliser is -1, Utiliser is 0, and Obligatoire, having no explicit value,
        /// follows as 1. The Description attributes carry the display text.
        /// </summary>
        public enum TypeUtilisation
        {
            [Description("Non Utilisé")]
            NonUtiliser = -1,
            [Description("Utilisé")]
            Utiliser = 0,
            [Description("Obligatoire")]
            Obligatoire
        }

        /// <summary>
        /// Tax basis for a tarification: by default enum numbering TTC is 0 and HT is 1, and
        /// TaxeTarificationA to F store these ints.
        /// </summary>
        public enum TypeTaxeTarification
        {
            [Description("En TTC")]
            TTC,
            [Description("En HT")]
            HT

        }
        /// <summary>
        /// These default codes start as empty strings, not null, so reading code can call string
        /// methods on them without a null check.
        /// </summary>
        public string CollectionDefaut = "";
        public string PaysDefaut = "";
        public string DepotDefaut = "";
        public string SocieteDefaut = "";
        public string MonnaieDefaut = "";
        public decimal MultFourDefaut = 2.00m;
        public string EvtClient1 = "événement 1";
        public string EvtClient2 = "événement 2";

        public string NoWebsiteDefaut = "";

        public int IdleMaxTime = 20;
        public string MotAchatCode = "0123456789";

        /// <summary>
        /// Starts from the Arrondi parameterless constructor, not from DefautArrondi below; call
        /// DefDefautArrondi or DefautArrondi to get the preset with two bounds.
        /// </summary>
        public Arrondi Arrondi = new Arrondi();

        public int LatenceDeSaisie = 500;
        public int LatenceDeChangementDeLigne = 100;
        public int LimteDeBrowse = 1000;
        public bool ActiveRechercheAvancer = true;
        public int LantenceRechercheAvancer = 2000;
        public bool CreaFourMarqAssocie = false;
        public int AlertDurationSec = 30;
        public int ErrorBullDurationSec = 20;
        public int RefreshBrowseAuto = 5000;
        public int NombreMaxTaille = 20;
        public int TailleDefaut = 40;
        public bool ActiveLimiteDeBrowse = false;
        public bool PreChargementListe = true;

        public bool DiaporamaModificationEnLigne = true;
        public int DiaporamaDefaultSlideTime = 3;
        public int DiaporamaInsertPhotoMaxSize = 1024;
        public int DiaporamaInsertClientPhotoMaxSize = 1024;
        /// <summary>
        /// The Type* and U* usage fields hold TypeUtilisation values as ints, so a comparison must
        /// cast, e.g. UFamille == (int)TypeUtilisation.Obligatoire is true here because both sides
        /// are 1.
        /// </summary>
        public int TypeMagasin = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int TypeCritere = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int TypeVendeur = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int TypeMembre = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int TypePhone = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int TypeModele = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public int AffJourSemaine = (int) PreParamsComportement.TypeUtilisation.Utiliser;
        public bool TempsReel = false;
        /// <summary>
        /// Each Translate call runs once per new instance as part of the field initializers, so
        /// these labels are fixed in whatever language is loaded when the object is created and do
        /// not follow a later language change.
        /// </summary>
        public string Sous_Famille = LoadResources.LoadPack.Translate("Sous-famille");
        public string Categorie1 = LoadResources.LoadPack.Translate("Thème");
        public string Categorie2 = LoadResources.LoadPack.Translate("Catégorie 2");
        public string Categorie3 = LoadResources.LoadPack.Translate("Catégorie 3");
        public string Categorie4 = LoadResources.LoadPack.Translate("Catégorie 4");
        public string Niveau1 = LoadResources.LoadPack.Translate("Matière");
        public string Niveau2 = LoadResources.LoadPack.Translate("Couleur");
        public string Niveau3 = LoadResources.LoadPack.Translate("Divers");
        public string Niveau4 = LoadResources.LoadPack.Translate("Divers 2");
        public string Theme = LoadResources.LoadPack.Translate("Groupes Thème");
        /// <summary>
        /// Rayon, famille, sous-famille, saison, collection and tarification A start as Obligatoire
        /// (1); catégories 1 to 4 and tarifications B to F start as NonUtiliser (-1); the libellés,
        /// the four niveaux and thème start as Utiliser (0).
        /// </summary>
        public int ULibModeles = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int ULibCritere = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int UNiveau1 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int UNiveau2 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int UNiveau3 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int UNiveau4 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int URayon = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int UFamille = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int USous_Famille = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int UCategorie1 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UCategorie2 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UCategorie3 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UCategorie4 = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int USaison = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int UCollection = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int UTheme = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Utiliser;
        public int UTarificationA = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.Obligatoire;
        public int UTarificationB = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UTarificationC = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UTarificationD = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UTarificationE = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        public int UTarificationF = (int) TemplateObjet.ParamsControl.PreParamsComportement.TypeUtilisation.NonUtiliser;
        /// <summary>
        /// All six tax bases start as TTC, stored as 0.
        /// </summary>
        public int TaxeTarificationA = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        public int TaxeTarificationB = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        public int TaxeTarificationC = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        public int TaxeTarificationD = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        public int TaxeTarificationE = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        public int TaxeTarificationF = (int) PreParamsComportement.TypeTaxeTarification.TTC;
        /// <summary>
        /// Only tarification A gets a distinct label; B to F get translated generic names.
        /// </summary>
        public string TarificationA = LoadResources.LoadPack.Translate("PV en boutique");
        public string TarificationB = LoadResources.LoadPack.Translate("Tarification B");
        public string TarificationC = LoadResources.LoadPack.Translate("Tarification C");
        public string TarificationD = LoadResources.LoadPack.Translate("Tarification D");
        public string TarificationE = LoadResources.LoadPack.Translate("Tarification E");
        public string TarificationF = LoadResources.LoadPack.Translate("Tarification F");
        public string MaskGencod = "";
        public bool GenerationGencod = false;
        public bool GenerationAllArticle = false;
        public bool GenerationAllPrix = false;
        public bool CreationPrixCatalogue = false;
        public bool GenerationScriptGencod = false;
        public ScriptGencodParams GenerationScriptGencodParams = new ScriptGencodParams();

        public bool ParametreTraAvancee = false;
        /// <summary>
        /// PolitiqueDeSaisie and the three PolitiquePrix* fields reuse the TypeUtilisation scale,
        /// and all four start at Obligatoire (1).
        /// </summary>
        public int PolitiqueDeSaisie = (int) PreParamsComportement.TypeUtilisation.Obligatoire;
        public bool OptionsSaisieNegatif = false;
        public bool OptionsOneFournisseur = false;
        public int PolitiquePrixCession = (int) PreParamsComportement.TypeUtilisation.Obligatoire;
        public int PolitiquePrixCessionVte = (int) PreParamsComportement.TypeUtilisation.Obligatoire;
        public int PolitiquePrixBoutique = (int) PreParamsComportement.TypeUtilisation.Obligatoire;
        public bool ModificationEmetteur = true;
        /// <summary>
        /// These three defaults are stored as strings, not ints, so comparing them with a numeric
        /// id needs a parse first.
        /// </summary>
        public string EtiquetteDefault = "16384";
        public string TaxeDefault = "16384";
        public string GrilleTailleDefault = "16384";
        public bool ForceEtiquette = false;
        public bool ForceTaxe = false;
        public bool ForceGrilleTaille = false;
        public bool PlanAchatTempReel = false;
        public bool CodeFournisseur = false;
        public bool VisibleEtiquette = true;
        public bool VisibleTaxe = true;
        public bool VisibleGrille = true;
        public bool RbRemise = true;
        public DateTime DateDActivation = new DateTime(2000, 1, 1);
        public int TailleDecimal = 2;
        /// <summary>
        /// Comma-separated list with a space after each comma, so a consumer splitting it must trim
        /// the items. It starts equal to the DefautPrincipauxFiltre constant below, which, being
        /// const, is shared by all instances and cannot change at run time.
        /// </summary>
        public string PrincipauxFiltre = "Magasin, Caisse, Categorie1, collection, Fournisseur, MagasinCli, MagasinC, MagasinD, Rayon, Famille, RFS, TypeMvt, TypeTra, TypeCde, marque, CodesPostauxClient, Date.Mouvement";
        public const string DefautPrincipauxFiltre = "Magasin, Caisse, Categorie1, collection, Fournisseur, MagasinCli, MagasinC, MagasinD, Rayon, Famille, RFS, TypeMvt, TypeTra, TypeCde, marque, CodesPostauxClient, Date.Mouvement";

        /// <summary>
        /// Instance entry point to the static preset; each call builds a new Arrondi, so callers
        /// may modify the result without touching the Arrondi field or other copies.
        /// </summary>
        public Arrondi DefDefautArrondi()
        {
            return DefautArrondi();
        }

        /// <summary>
        /// Retourne la valeur par defaut des arrondis
        /// </summary>
        public static Arrondi DefautArrondi()
        {
            // The collection initializer appends the two bounds with Add to the BorneArrondis
            // collection that Arrondi itself provides; it does not assign a new list.
            Arrondi arrondi = new Arrondi
            {
								BorneArrondis =
								{
									new BorneArrondi() ,
									new BorneArrondi() ,
								}
            };

            // Only the second bound gets a lower limit, 100; the first keeps whatever
            // BorneInferieur the BorneArrondi constructor gives it. Both bounds round with
            // PlusProche.
            arrondi.BorneArrondis[1].BorneInferieur = 100m;
            arrondi.BorneArrondis[0].TArrondi = BorneArrondi.TypeArrondi.PlusProche;
            arrondi.BorneArrondis[1].TArrondi = BorneArrondi.TypeArrondi.PlusProche;

            // Each bound gets two ArrondireA entries, but only the second bound's pair is
            // configured below; the first bound's pair keeps its constructor values.
            arrondi.BorneArrondis[0].ArrondireAs.Add(new ArrondireA());
            arrondi.BorneArrondis[0].ArrondireAs.Add(new ArrondireA());
            arrondi.BorneArrondis[1].ArrondireAs.Add(new ArrondireA());
            arrondi.BorneArrondis[1].ArrondireAs.Add(new ArrondireA());

            // On the second bound, both rules set Terminer, end in 0 and 5 respectively through
            // FinirPar, and use PositionVirgule 1.
            arrondi.BorneArrondis[1].ArrondireAs[0].Terminer = true;
            arrondi.BorneArrondis[1].ArrondireAs[1].Terminer = true;

            arrondi.BorneArrondis[1].ArrondireAs[0].FinirPar = 0.0m;
            arrondi.BorneArrondis[1].ArrondireAs[1].FinirPar = 5.0m;

            arrondi.BorneArrondis[1].ArrondireAs[0].PositionVirgule = 1.0m;
            arrondi.BorneArrondis[1].ArrondireAs[1].PositionVirgule = 1.0m;

            return arrondi;
        }



        /// <summary>
        /// DateTime is a value type and cannot be null, so both sale dates start at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DateDebutSolde = DateTime.MinValue;
        public DateTime DateFinSolde = DateTime.MinValue;
        public bool ADispo = true;
        public bool MonnaiesSynchrone = true;
    }

    public class PreParamsTheme
    {
        /// <summary>
        /// Shared by every PreParamsTheme; created on the first GetFontDefault call.
        /// </summary>
        private static Font FontDefault;

        /// <summary>
        /// Creates the font once, from the family name of Control.DefaultFont at size 10, and
        /// returns that same object on every later call. ParamsFontEntete, ParamsFontLigne,
        /// ParamsFontMenu and ParamsFontFenetre of all instances therefore reference one Font, and
        /// disposing any of them disposes it for all. To change one font, assign a new Font to that
        /// field.
        /// </summary>
        public static Font GetFontDefault()
        {
            if (FontDefault == null)
            {
                FontDefault = new Font(System.Windows.Forms.Control.DefaultFont.Name, 10);
            }

            return FontDefault;
        }

        /// <summary>
        /// Mixes SystemColors, which follow the Windows colour scheme, with fixed named colours and
        /// ARGB values such as 220, 232, 255 for ParamsCouleurLigne1.
        /// </summary>
        public Color ParamsCouleurText = SystemColors.WindowText;
        public Color ParamsCouleurTextTotal = Color.MediumVioletRed;
        public Color ParamsCouleurLigne1 = Color.FromArgb(220, 232, 255);
        public bool ParamsUneligneSur2 = true;
        public Color ParamsCouleurLigne2 = Color.White;
        public Color ParamsCouleurfond1 = SystemColors.Control;
        public bool ParamsDegrade = true;
        public Color ParamsCouleurfond2 = SystemColors.ControlLightLight;
        public Color ParamsCouleurSelect = SystemColors.Highlight;
        public Color ParamsCouleurGrille = Color.LightGray;
        public Color ParamsCouleurEcriture = SystemColors.WindowText;
        public Color ParamsCouleurSaisie = SystemColors.WindowText;
        public Color ParamsCouleurTextMenu = SystemColors.MenuText;
        public Color ParamsCouleurSelecteMenu = SystemColors.Highlight;
        public bool ParamsBar = true;
        public Color ParamsCouleurBarMenu = SystemColors.Highlight;
        public Color ParamsCouleurSeparateur1 = SystemColors.ActiveCaption;
        public Color ParamsCouleurSeparateur2 = SystemColors.Control;
        public Color ParamsCouleurFondMenu = SystemColors.Menu;
        public Color ParamsCouleurFondTotal = SystemColors.Window;
        public Color ParamsCouleurImportant1 = Color.MediumBlue;
        public Color ParamsCouleurImportant2 = Color.IndianRed;
        public Color ParamsCouleurImportant3 = Color.MediumAquamarine;
        public bool ParamsThemeXp = true;
        public Font ParamsFontEntete = GetFontDefault();
        public Font ParamsFontLigne = GetFontDefault();
        public Font ParamsFontMenu = GetFontDefault();
        public Font ParamsFontFenetre = GetFontDefault();
        public int ParamsTransparencyUserAlert = 200;
        public Color ParamsCouleurUserAlertTBack = Color.Crimson;
        public Color ParamsCouleurUserAlertTitle = Color.White;
        public Color ParamsCouleurGraphBackground = Color.White;
        public Color ParamsCouleurGraphBase = Color.Moccasin;
        public Color ParamsCouleurGraphNiveauZero = Color.SteelBlue;
        public Color ParamsCouleurGraphPans = Color.Silver;

        /// <summary>
        /// The *Html colours are System.Drawing.Color values, not HTML colour strings.
        /// </summary>
        public Color ParamsCouleurFondTitreHtml = Color.RoyalBlue;
        public Color ParamsCouleurEcritureTitreHtml = Color.White ;
        public Color ParamsCouleurAlert1Html = Color.OrangeRed;
        public Color ParamsCouleurAlert2Html = Color.Orange;
        public Color ParamsCouleurAlert3Html = Color.Blue;
        public Color ParamsCouleurBordureHtml = Color.Silver;
    }
}
