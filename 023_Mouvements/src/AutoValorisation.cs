/*
 * Asks for a purchase coefficient and a sale coefficient, then fills a caller-supplied
 * ValorisationKilometre. Saisie reads the retained reception lines grouped by article, newest
 * first. Every line is registered for revaluation, but only the first row of each article gives
 * its prices, scaled by the coefficients. Sauvegarde then writes the result. OK runs Saisie
 * through SGBDM.Action and closes the form from its second callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvForm;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement.Entrer;
using VegaControl;

namespace Mouvements
{
    /// <summary>
    /// Saisie automatique de la revalorisation : pour chaque article des modèles retenus, les prix
    /// de sa dernière réception retenue (multipliés par un coefficient d'achat et de vente)
    /// deviennent les prix saisis, et toutes ses lignes de réception retenues sont à revaloriser.
    /// </summary>
    public class AutoValorisation : VForm
    {
        /// <summary>
        /// Shared with the caller: this form only adds lines and prices to it, then asks it to
        /// save.
        /// </summary>
        private readonly ValorisationKilometre _ValorisationKilometre;
        private readonly string _WhereBon;
        private readonly string _WhereModele;
        /// <summary>
        /// The two flags choose which sale prices are set. If both are false, the sale coefficient
        /// box is disabled and no sale price is written.
        /// </summary>
        private readonly bool _PvTTC;
        private readonly bool _PvHT;
        /// <summary>
        /// Coefficients range from 0 to 100 with three decimals; the default 1 keeps the received
        /// prices unchanged.
        /// </summary>
        private readonly NumericUpDown _CoefPA = new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100, Value = 1, Left = 150, Top = 12 };
        private readonly NumericUpDown _CoefPV = new NumericUpDown { DecimalPlaces = 3, Minimum = 0, Maximum = 100, Value = 1, Left = 150, Top = 42 };

        /// <param name="WhereBon">Condition des lignes de réception (alias de la liste des mouvements).</param>
        /// <param name="WhereModele">Condition des modèles (alias m, c, v de la liste des modèles).</param>
        public AutoValorisation(ValorisationKilometre ValorisationKilometre, string WhereBon, string WhereModele, bool PvTTC, bool PvHT)
        {
            _ValorisationKilometre = ValorisationKilometre;
            _WhereBon = WhereBon;
            _WhereModele = WhereModele;
            _PvTTC = PvTTC;
            _PvHT = PvHT;
            Text = LoadPack.Translate("Saisie automatique");
            ClientSize = new System.Drawing.Size(300, 110);
            VButton ok = new VButton { Text = LoadPack.Translate("Ok"), Left = 120, Top = 75 };
            VButton annuler = new VButton { Text = LoadPack.Translate("Annuler"), Left = 205, Top = 75 };
            ok.Click += (s, e) => SGBDM.Action(this, c => Saisie(c), t => Close());
            annuler.Click += (s, e) => Close();
            _CoefPV.Enabled = PvTTC || PvHT;
            Controls.AddRange(new Control[]
            {
                new VLabel { Text = LoadPack.Translate("Coefficient achat"), Left = 10, Top = 14, Width = 135 },
                new VLabel { Text = LoadPack.Translate("Coefficient vente"), Left = 10, Top = 44, Width = 135 },
                _CoefPA, _CoefPV, ok, annuler
            });
        }

        /// <summary>
        /// Hidden from the designer so the values are not written into designer code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal CoefPA { get { return _CoefPA.Value; } set { _CoefPA.Value = value; } }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal CoefPV { get { return _CoefPV.Value; } set { _CoefPV.Value = value; } }

        /// <summary>Saisit les prix et les lignes, puis les écrit.</summary>
        public void Saisie(RepGestionBase.ContexteMetier Contexte)
        {
            string profil = Convert.ToString(Parametre.CurrentUser.Params.No_Profil);
            // The FROM clause comes from the resources, with the user's profile substituted. It
            // must define the aliases l, d and e that the query uses.
            string tables = new System.Resources.ResourceManager("Mouvements.Valorisation", typeof(AutoValorisation).Assembly).GetString("bMouvement.SqlAddTable").Replace("@no_profil", profil);
            // Both conditions are inserted as raw SQL text. The valorisation join is limited to
            // the current profile, so the model condition may refer to v.
            string sql = $"SELECT l.no_critmod, l.no_ligmvt, d.pa, d.pa_hc, d.pv_ht, d.pv FROM {tables} WHERE ({_WhereBon}) "
                + $"AND l.no_critmod IN (SELECT c.no_critmod FROM modele AS m JOIN critmod AS c USING(no_modele) "
                + $"LEFT JOIN valorisation AS v ON (v.no_critmod = c.no_critmod AND v.no_profil = {profil}) WHERE {_WhereModele}) "
                + "ORDER BY l.no_critmod, e.date_ent DESC, d.no_detmvt DESC";
            HashSet<long> prixPris = new HashSet<long>();
            Contexte.SQLReader(sql, r =>
            {
                long critmod = Convert.ToInt64(r.DataReader.GetValue(0));
                // Every row's line is registered, including those after the article's prices are
                // taken.
                _ValorisationKilometre.AddLigneVks(critmod, null, Convert.ToInt64(r.DataReader.GetValue(1)));
                // Lignes lues de la plus récente à la plus ancienne : la première donne les prix.
                if (!prixPris.Add(critmod))
                    return;
                // Purchase price and cost price both use the purchase coefficient.
                _ValorisationKilometre.AddVks(critmod, null, ValorisationKilometre.TypeP.Pa, Prix(r.DataReader.GetValue(2), CoefPA));
                _ValorisationKilometre.AddVks(critmod, null, ValorisationKilometre.TypeP.PCF, Prix(r.DataReader.GetValue(3), CoefPA));
                if (_PvHT)
                    _ValorisationKilometre.AddVks(critmod, null, ValorisationKilometre.TypeP.PVHT, Prix(r.DataReader.GetValue(4), CoefPV));
                if (_PvTTC)
                    _ValorisationKilometre.AddVks(critmod, null, ValorisationKilometre.TypeP.PVTTC, Prix(r.DataReader.GetValue(5), CoefPV));
            });
            _ValorisationKilometre.Sauvegarde(Contexte);
        }

        private static decimal Prix(object Valeur, decimal Coef)
        {
            // Null or DBNull gives 0. Otherwise the value times the coefficient is rounded to 2
            // decimals with banker's rounding: 12.345 × 1.1 = 13.5795 gives 13.58, while 2.345 × 1
            // gives 2.34.
            return Valeur == null || Valeur is DBNull ? 0 : Math.Round(Convert.ToDecimal(Valeur) * Coef, 2);
        }
    }
}
