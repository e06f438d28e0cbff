using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TemplateObjet.ParamsControl.TypeParametre
{
    /// <summary>
    /// Règles d'arrondi des prix, par tranches : la tranche d'un prix est celle de plus grande
    /// borne inférieure qui ne le dépasse pas ; ses règles disent par quel chiffre le prix finit.
    /// </summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<Arrondi>))]
    public class Arrondi : SerializableXml<Arrondi>
    {
        public List<BorneArrondi> BorneArrondis = new List<BorneArrondi>();

        /// <summary>Arrondit la valeur à decimales chiffres, puis selon la règle de sa tranche.</summary>
        public decimal Round(decimal valeur, int decimales)
        {
            decimal v = Math.Round(valeur, Math.Max(0, Math.Min(28, decimales)), MidpointRounding.AwayFromZero);
            BorneArrondi borne = null;
            foreach (BorneArrondi b in BorneArrondis)
                if (b.BorneInferieur <= Math.Abs(v) && (borne == null || b.BorneInferieur >= borne.BorneInferieur)) borne = b;
            return borne == null ? v : Math.Sign(v) * borne.Round(Math.Abs(v));
        }
    }

    /// <summary>Une tranche d'arrondi et ses règles.</summary>
    [Serializable]
    public class BorneArrondi
    {
        public enum TypeArrondi
        {
            PlusProche,
            Superieur,
            Inferieur
        }

        public decimal BorneInferieur = 0m;
        public TypeArrondi TArrondi = TypeArrondi.PlusProche;
        public List<ArrondireA> ArrondireAs = new List<ArrondireA>();

        /// <summary>La valeur finissant par l'un des chiffres des règles actives, selon TArrondi.</summary>
        public decimal Round(decimal v)
        {
            bool trouve = false;
            decimal best = v;
            foreach (ArrondireA a in ArrondireAs)
            {
                if (!a.Terminer) continue;
                foreach (decimal c in a.Candidats(v))
                {
                    if (TArrondi == TypeArrondi.Superieur && c < v) continue;
                    if (TArrondi == TypeArrondi.Inferieur && c > v) continue;
                    if (!trouve || Math.Abs(c - v) < Math.Abs(best - v) || (Math.Abs(c - v) == Math.Abs(best - v) && c > best))
                    {
                        best = c;
                        trouve = true;
                    }
                }
            }
            return best;
        }
    }

    /// <summary>
    /// Une règle : le chiffre de position PositionVirgule (1 = unités, 0 = dixièmes, -1 =
    /// centièmes...) vaut FinirPar, les chiffres plus petits sont à zéro.
    /// </summary>
    [Serializable]
    public class ArrondireA
    {
        public bool Terminer = false;
        public decimal FinirPar = 0m;
        public decimal PositionVirgule = 0m;

        internal IEnumerable<decimal> Candidats(decimal v)
        {
            decimal poids = 1m;
            int p = (int)PositionVirgule;
            for (int i = 1; i < p; i++) poids *= 10m;
            for (int i = 1; i > p; i--) poids /= 10m;
            decimal pas = poids * 10m;
            decimal bas = Math.Floor(v / pas) * pas + FinirPar * poids;
            yield return bas - pas;
            yield return bas;
            yield return bas + pas;
        }
    }

    /// <summary>Réglages du script de génération des gencods.</summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<ScriptGencodParams>))]
    public class ScriptGencodParams : SerializableXml<ScriptGencodParams>
    {
        public string Script = "";
        public bool ArticlesSansGencod = true;
    }

    /// <summary>Réglages d'un type de bon : durée de validité en jours (0 : sans limite).</summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<OptionsBon>))]
    public class OptionsBon : SerializableXml<OptionsBon>
    {
        public int TypeBon;
        public int NombreJours = 0;
    }

    /// <summary>Contrôles faits sur les codes barres saisis.</summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<ParamCodeBarres>))]
    public class ParamCodeBarres : SerializableXml<ParamCodeBarres>
    {
        /// <summary>Refuser les codes qui ne sont pas numériques.</summary>
        public bool VerifeAlpha = false;
        /// <summary>Vérifier la clé de contrôle des codes EAN.</summary>
        public bool VerifeCle = false;
    }

    /// <summary>Options de vente de la caisse (fond de caisse, validité des bons).</summary>
    [Serializable, TypeConverter(typeof(TypeConverterXml<OptionsVente>))]
    public class OptionsVente : SerializableXml<OptionsVente>
    {
        /// <summary>Le fond de caisse est compté et reporté d'une journée à l'autre.</summary>
        public bool GestionFondCaisse = false;
        /// <summary>Le fond de caisse est identique chaque jour.</summary>
        public bool IdentFondCaisse = false;
        public List<OptionsBon> ParamBons = new List<OptionsBon>();

        /// <summary>Les réglages du type de bon (des réglages neutres s'il n'en a pas).</summary>
        public OptionsBon SelectParamBon(Enum TypeBon)
        {
            int t = Convert.ToInt32(TypeBon);
            OptionsBon o = ParamBons.Find(b => b.TypeBon == t);
            return o ?? new OptionsBon { TypeBon = t };
        }
    }
}
