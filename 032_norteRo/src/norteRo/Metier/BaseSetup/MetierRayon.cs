/*
 * Edits one row of the rayon table: its code, label and HS code. NewClass declares the three
 * columns, and every getter and setter goes through the _Rayon table it creates. The setters trim
 * the values as they store them, and ListCheckData reports which required fields are empty.
 */
using System;
using System.Collections.Generic;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Un rayon (table rayon) : son code, son libellé et son code douanier (HS).
    /// </summary>
    public class MetierRayon : CMetier
    {
        private TClassTable _Rayon;

        /// <summary>
        /// Plugins are attached in list order; a null list attaches none.
        /// </summary>
        public MetierRayon(List<PluginMetier> Plugins)
        {
            TransactionClient = true;
            if (Plugins != null)
                foreach (PluginMetier p in Plugins)
                    p.Attache(this);
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Creates _Rayon, which all the accessors below depend on, with an empty default for
            // each read column.
            _Rayon = new TClassTable(Parent, new TRefTable("rayon"), ContexteCMetier);
            _Rayon.SetLecture("coderayon", "");
            _Rayon.SetLecture("libelle", "");
            _Rayon.SetLecture("hscode", "");
            return new TClassTable[] { _Rayon };
        }

        /// <summary>Lit le rayon No_Rayon.</summary>
        public static MetierRayon LoadFromRayon(ContexteMetier Contexte, string No_Rayon, List<PluginMetier> Plugins)
        {
            MetierRayon m = new MetierRayon(Plugins);
            // Convert.ToInt64 throws on a non-numeric No_Rayon, so only a number is placed in the
            // SQL text.
            m.Load(Contexte, new ChampWhere("rayon", "rayon.no_rayon = " + Convert.ToInt64(No_Rayon)));
            return m;
        }

        public string GetRayonCodeRayon()
        {
            return Convert.ToString(_Rayon["coderayon"]);
        }

        public void SetRayonCodeRayon(string Code)
        {
            // The code is stored trimmed and upper-cased, so " ab1 " becomes "AB1" and null
            // becomes "".
            _Rayon["coderayon"] = (Code ?? "").Trim().ToUpperInvariant();
        }

        public string GetRayonLibelle()
        {
            return Convert.ToString(_Rayon["libelle"]);
        }

        public void SetRayonLibelle(string Libelle)
        {
            _Rayon["libelle"] = (Libelle ?? "").Trim();
        }

        public string GetRayonHSCode()
        {
            return Convert.ToString(_Rayon["hscode"]);
        }

        public void SetRayonHSCode(string HSCode)
        {
            _Rayon["hscode"] = (HSCode ?? "").Trim();
        }

        /// <summary>Le rayon doit avoir un libellé et un code.</summary>
        [ErreurAttribut("1 : libellé obligatoire\r\n2 : code rayon obligatoire")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Error numbers match the attribute's text. An empty list means the rayon is valid,
            // and both errors can be returned together.
            List<int> l = new List<int>();
            if (GetRayonLibelle() == "")
                l.Add(1);
            if (GetRayonCodeRayon() == "")
                l.Add(2);
            return l;
        }
    }
}
