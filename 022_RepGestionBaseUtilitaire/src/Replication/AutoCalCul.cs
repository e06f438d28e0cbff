using System;
using System.Collections.Generic;
using System.Text;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Valeur calculée au moment de l'insertion. Les calculs cités dans Liens (par IdAuto) reçoivent la
    /// même valeur que celui-ci.
    /// </summary>
    [Serializable]
    public abstract class AutoCalCul
    {
        private readonly string _IdAuto = Guid.NewGuid().ToString("N");
        private readonly List<string> _Liens = new List<string>();

        public string Colonne;

        protected AutoCalCul(string Colonne)
        {
            this.Colonne = Colonne;
        }

        public string IdAuto
        {
            get { return _IdAuto; }
        }

        public List<string> Liens
        {
            get { return _Liens; }
        }

        /// <summary>
        /// Calcule la valeur de la colonne pour la ligne qui va être insérée.
        /// </summary>
        internal abstract object Calculer(ContexteApplication Contexte, Instruction Instruction, Fields Champs);
    }

    /// <summary>
    /// Numéro suivant de la colonne parmi les lignes qui ont la même valeur de ColonneGroupe
    /// (ex. n_debit par no_entvte), précédé de Prefixe et suivi de Suffixe, sauf si la ligne en donne un.
    /// </summary>
    [Serializable]
    public class AutoCode : AutoCalCul
    {
        public string ColonneGroupe;
        public string Prefixe;
        public string Suffixe;

        public AutoCode(string Colonne, string ColonneGroupe)
            : this(Colonne, ColonneGroupe, "", "")
        {
        }

        public AutoCode(string Colonne, string ColonneGroupe, string Prefixe, string Suffixe)
            : base(Colonne)
        {
            this.ColonneGroupe = ColonneGroupe;
            this.Prefixe = Prefixe ?? "";
            this.Suffixe = Suffixe ?? "";
        }

        internal override object Calculer(ContexteApplication Contexte, Instruction Instruction, Fields Champs)
        {
            // Un numéro déjà donné (ticket importé avec son n_debit) est gardé.
            Field donne = Champs.ReturnObject(Colonne);
            string texte = donne == null ? "" : Convert.ToString(donne.Value);
            if (texte != "" && texte != "0")
                return donne.Value;
            Field groupe = Champs.ReturnObject(ColonneGroupe);
            long suivant = Contexte.NumeroSuivant(Instruction.Table, Colonne, ColonneGroupe, groupe == null ? null : groupe.Value, Prefixe, Suffixe);
            if (Prefixe == "" && Suffixe == "")
                return suivant;
            return Prefixe + suivant + Suffixe;
        }
    }

    /// <summary>
    /// Numéro commun à plusieurs lignes (ex. entmulti, ligmulti) : le suivant de la table, partagé par
    /// les calculs liés.
    /// </summary>
    [Serializable]
    public class AutoMulti : AutoCalCul
    {
        public AutoMulti(string Colonne)
            : base(Colonne)
        {
        }

        internal override object Calculer(ContexteApplication Contexte, Instruction Instruction, Fields Champs)
        {
            return Contexte.NumeroSuivant(Instruction.Table, Colonne, null, null, "", "");
        }
    }

    /// <summary>
    /// Code barre tiré d'un masque : "28&lt;id&gt;______&lt;key&gt;" = préfixe, numéro (les '_', et 4 chiffres
    /// pour &lt;id&gt;) pris à la suite des codes existants du même préfixe, clé de contrôle EAN.
    /// </summary>
    [Serializable]
    public class AutoCodeBarres : AutoCalCul
    {
        public string Masque;
        public Enum[] Types;

        public AutoCodeBarres(string Masque, params Enum[] Types)
            : base("code")
        {
            this.Masque = Masque;
            this.Types = Types;
        }

        /// <summary>
        /// Préfixe fixe du masque et nombre de chiffres du numéro.
        /// </summary>
        internal void Decoupe(out string Prefixe, out int Chiffres, out bool Cle)
        {
            string m = Masque ?? "";
            Cle = m.EndsWith("<key>");
            if (Cle)
                m = m.Substring(0, m.Length - 5);
            m = m.Replace("<id>", "____");
            int i = m.IndexOf('_');
            Prefixe = i < 0 ? m : m.Substring(0, i);
            Chiffres = i < 0 ? 0 : m.Length - i;
        }

        internal override object Calculer(ContexteApplication Contexte, Instruction Instruction, Fields Champs)
        {
            string prefixe;
            int chiffres;
            bool cle;
            Decoupe(out prefixe, out chiffres, out cle);
            long suivant = Contexte.NumeroSuivantCode(Instruction.Table, Colonne, prefixe, chiffres);
            string code = prefixe + (chiffres > 0 ? suivant.ToString().PadLeft(chiffres, '0') : "");
            return cle ? code + CleEAN(code) : code;
        }

        /// <summary>
        /// Chiffre de contrôle EAN/GS1 (modulo 10).
        /// </summary>
        public static int CleEAN(string Code)
        {
            int somme = 0;
            bool trois = true;
            for (int i = Code.Length - 1; i >= 0; i--)
            {
                int c = Code[i] - '0';
                somme += trois ? c * 3 : c;
                trois = !trois;
            }
            return (10 - somme % 10) % 10;
        }
    }
}
