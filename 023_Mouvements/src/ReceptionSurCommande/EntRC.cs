/*
 * Dialog for the header of a receipt against an order. The caller sets the public fields
 * (EntMultiMvt, Code_Ent, No_Collection, No_EntCde) before showing it. Affiche then locks or fills
 * the dialog, with LitCommande pulling the order's supplier, store, type, label and coefficient
 * from entcde. After closing, the caller reads the properties, DialogResult and EngOk. On OK a new
 * receipt is only checked, while an existing multi-receipt gets its label, memo, date and costs
 * saved across all its entries through MetierEntrer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement;
using RepCommon;
using VegaControl.Templates;

namespace Mouvements.ReceptionSurCommande
{
    /// <summary>
    /// Entête d'une réception sur commande : la commande reçue (choisie par SelectionCde), le mode
    /// de réception par magasin, le magasin qui reçoit, le libellé, la date, les frais et le
    /// coefficient. Sur une réception existante, seuls libellé, mémo, date et frais changent ; ils
    /// sont alors enregistrés (EngOk).
    /// </summary>
    internal class EntRC : VForm
    {
        private readonly Label vLabelCde = new Label();
        private readonly Button vBCde = new Button();
        private readonly TextBox vTextBoxLibelle = new TextBox();
        private readonly TextBox vTextBoxMemo = new TextBox();
        private readonly AvDate avDate = new AvDate();
        private readonly NumericUpDown vFrais = new NumericUpDown();
        private readonly NumericUpDown vCoef = new NumericUpDown();
        private readonly ComboBox vMode = new ComboBox();
        private readonly AvMagasin avMagasinRec = new AvMagasin();
        private readonly CheckBox vPCFPA = new CheckBox();
        private readonly CheckBox vCoefBrut = new CheckBox();
        private readonly VButtonTemplate vOk = new VButtonTemplate();
        private readonly VButtonTemplate vAnnule = new VButtonTemplate();

        /// <summary>
        /// Set by the caller before showing and read back after closing; an empty EntMultiMvt means
        /// a new receipt, any other value an existing multi-receipt to edit.
        /// </summary>
        public string No_Collection = "";
        public long Code_Ent;
        public string EntMulti = "";
        public string No_EntCde = "";
        public string No_CollectionCde = "";
        public string No_Fournisseur = "";
        public string LibelleCde = "";
        public string MagCde = "";
        public string EntMultiMvt = "";
        public string Code_EntMvt = "";
        public TypeCde TypeCde;
        /// <summary>
        /// True when the order's coef_pa is present and differs from 1; a null coef_pa leaves it
        /// false.
        /// </summary>
        public bool ActiveCoefPA;
        /// <summary>La réception existante a été enregistrée.</summary>
        public bool EngOk;

        public EntRC()
        {
            // Cancel by default, so closing with Annuler or the window box reports cancel; only
            // vOk_Click sets OK.
            DialogResult = DialogResult.Cancel;
            Text = LoadPack.Translate("Réception sur commande");
            ClientSize = new Size(440, 330);
            // Vertical cursor that Ligne moves 28 px per row: seven rows from 10 end at 206, where
            // the checkboxes (206, 228) and the memo (252, 40 high, ending at 292) go, above the
            // buttons at 298.
            int y = 10;
            Ligne("Commande", vLabelCde, ref y);
            vBCde.Text = "...";
            vBCde.Size = new Size(30, 22);
            // Sits on the first row beside the order label, which Ligne narrows to 255 px so the
            // label ends at 395.
            vBCde.Location = new Point(400, 10);
            vBCde.Click += vBCde_Click;
            Controls.Add(vBCde);
            Ligne("Libellé", vTextBoxLibelle, ref y);
            Ligne("Date", avDate, ref y);
            Ligne("Frais", vFrais, ref y);
            Ligne("Coefficient sur PA", vCoef, ref y);
            Ligne("Réception", vMode, ref y);
            Ligne("Magasin de réception", avMagasinRec, ref y);
            vFrais.DecimalPlaces = 2;
            vFrais.Maximum = 1000000;
            vCoef.DecimalPlaces = 4;
            vCoef.Maximum = 1000;
            vCoef.Value = 1;
            vMode.DropDownStyle = ComboBoxStyle.DropDownList;
            // Order of the four receipt modes shown; Magasin is preselected and the AllMagasin
            // property casts the selected item back.
            foreach (TSaisieRecCde m in new[] { TSaisieRecCde.Magasin, TSaisieRecCde.AllMagasin, TSaisieRecCde.AllSelectMagasin, TSaisieRecCde.PriorisationMagasin })
                vMode.Items.Add(m);
            vMode.SelectedItem = TSaisieRecCde.Magasin;
            vPCFPA.Text = LoadPack.Translate("Saisir le PA en plus du PCF");
            vPCFPA.Location = new Point(140, y);
            vPCFPA.AutoSize = true;
            vCoefBrut.Text = LoadPack.Translate("Calcule le PV sur le coefficient brut");
            vCoefBrut.Location = new Point(140, y + 22);
            vCoefBrut.AutoSize = true;
            vTextBoxMemo.Multiline = true;
            vTextBoxMemo.Location = new Point(10, y + 46);
            vTextBoxMemo.Size = new Size(420, 40);
            vOk.ButtonTemplate = VButtonTemplateType.Ok;
            vOk.Location = new Point(274, 298);
            vOk.Click += vOk_Click;
            vAnnule.ButtonTemplate = VButtonTemplateType.Annuler;
            vAnnule.Location = new Point(355, 298);
            vAnnule.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { vPCFPA, vCoefBrut, vTextBoxMemo, vOk, vAnnule });
            // Runs on Shown rather than in the constructor, so fields the caller sets after
            // construction are taken into account.
            Shown += delegate { Affiche(); };
        }

        private void Ligne(string Titre, Control Champ, ref int y)
        {
            Label l = new Label { Text = LoadPack.Translate(Titre), Location = new Point(10, y + 3), Size = new Size(125, 18) };
            Champ.Location = new Point(140, y);
            Champ.Size = new Size(Champ == vLabelCde ? 255 : 290, 22);
            Controls.Add(l);
            Controls.Add(Champ);
            y += 28;
        }

        public string Libelle { get { return vTextBoxLibelle.Text; } set { vTextBoxLibelle.Text = value ?? ""; } }
        public string Memo { get { return vTextBoxMemo.Text; } set { vTextBoxMemo.Text = value ?? ""; } }
        public DateTime DateMvt { get { return avDate.Date; } set { avDate.Date = value; } }
        /// <summary>
        /// Clamps into the control's range because NumericUpDown.Value throws outside it; 2,000,000
        /// becomes 1,000,000 and a negative value becomes 0.
        /// </summary>
        public decimal Frais { get { return vFrais.Value; } set { vFrais.Value = Math.Max(vFrais.Minimum, Math.Min(vFrais.Maximum, value)); } }
        public decimal CoefPA { get { return vCoef.Value; } set { vCoef.Value = Math.Max(vCoef.Minimum, Math.Min(vCoef.Maximum, value)); } }
        public TSaisieRecCde AllMagasin { get { return (TSaisieRecCde)vMode.SelectedItem; } set { vMode.SelectedItem = value; } }
        public string MagRec { get { return avMagasinRec.Choix; } set { avMagasinRec.SetNoMagasin(value, false); } }
        public bool PCFPA { get { return vPCFPA.Checked; } set { vPCFPA.Checked = value; } }
        /// <summary>
        /// Inverse of the checkbox: checked means gross coefficient, so CoefNet is false.
        /// </summary>
        public bool CoefNet { get { return !vCoefBrut.Checked; } set { vCoefBrut.Checked = !value; } }

        /// <summary>La commande n'est choisie que pour une réception nouvelle.</summary>
        private void Affiche()
        {
            bool nouvelle = EntMultiMvt == "";
            // Une réception lancée sur une commande de la liste (LignesRepCde.Code_EntCde) la reprend.
            if (nouvelle && No_EntCde == "" && Code_Ent != 0)
            {
                // Commande returns "" when no order matches; LitCommande then returns at once
                // because the number does not parse.
                No_EntCde = Commande(Code_Ent);
                LitCommande();
            }
            // On an existing receipt the order, mode, store and coefficient are fixed; only label,
            // memo, date and costs remain editable.
            vBCde.Enabled = nouvelle;
            vMode.Enabled = nouvelle;
            avMagasinRec.Enabled = nouvelle;
            vCoef.Enabled = nouvelle;
            // With Code_Ent 42 and LibelleCde "Printemps" this shows "n° 42 Printemps"; Code_Ent 0
            // shows nothing.
            vLabelCde.Text = Code_Ent == 0 ? "" : LoadPack.StringFormat("n° {0} {1}", Code_Ent, LibelleCde);
        }

        private void vBCde_Click(object sender, EventArgs e)
        {
            long no;
            // A non-numeric No_Collection passes null as the collection to SelectionCde.
            SelectionCde choix = new SelectionCde(false, long.TryParse(No_Collection, out no) ? no : (long?)null);
            choix.ApresParentReactive += delegate
            {
                // Only an OK choice copies the order; LitCommande then fills the other order
                // fields and Affiche refreshes the label.
                if (choix.DialogResult != DialogResult.OK) return;
                No_EntCde = choix.No_EntCde;
                EntMulti = choix.Entmulti;
                Code_Ent = choix.Code_Ent;
                No_CollectionCde = choix.No_CollectionSelect;
                LitCommande();
                Affiche();
            };
            choix.ShowOwned(this);
        }

        /// <summary>Le numéro de la commande de code Code dans la collection No_Collection ("" : aucune).</summary>
        private string Commande(long Code)
        {
            // The pooled connection is released in finally even when the query throws.
            System.Data.IDbConnection c = SGBDM.ListeConnexions.GetConnection();
            try
            {
                using (System.Data.IDbCommand cmd = c.CreateCommand())
                {
                    // Takes the lowest order number among orders not cancelled; a null annulation
                    // counts as not cancelled.
                    cmd.CommandText = "SELECT no_entcde FROM entcde WHERE code_ent = @p0 AND no_collection = @p1 AND NOT COALESCE(annulation, false) ORDER BY no_entcde LIMIT 1";
                    // A non-numeric No_Collection searches collection 0.
                    object[] valeurs = { Code, long.TryParse(No_Collection, out long col) ? col : 0L };
                    RepGestionSQL.SQLDirectReader.Parametres(cmd, valeurs);
                    // With no row ExecuteScalar gives null, which Convert.ToString turns into "".
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
            finally
            {
                SGBDM.ListeConnexions.ReleaseConnection(c);
            }
        }

        /// <summary>Le fournisseur, le magasin, le genre, le libellé et le coefficient de la commande choisie.</summary>
        public void LitCommande()
        {
            long no;
            // Nothing is read while No_EntCde is empty or non-numeric.
            if (!long.TryParse(No_EntCde, out no)) return;
            SGBDM.Action(this, c => c.SQLReader("SELECT no_fournisseur, no_magasin, flag_type, libelle, coef_pa, code_ent, entmulti, no_collection FROM entcde WHERE no_entcde = " + no, r =>
            {
                No_Fournisseur = Convert.ToString(r.DataReader.GetValue(0));
                MagCde = Convert.ToString(r.DataReader.GetValue(1));
                // A null flag_type is taken as a normal order.
                TypeCde = r.DataReader.IsDBNull(2) ? TypeCde.CdeNormale : (TypeCde)Convert.ToInt32(r.DataReader.GetValue(2));
                LibelleCde = Convert.ToString(r.DataReader.GetValue(3));
                ActiveCoefPA = !r.DataReader.IsDBNull(4) && Convert.ToDecimal(r.DataReader.GetValue(4)) != 1m;
                // Overwrites Code_Ent, EntMulti and No_CollectionCde with the chosen order's own
                // values.
                Code_Ent = r.DataReader.IsDBNull(5) ? 0 : Convert.ToInt64(r.DataReader.GetValue(5));
                EntMulti = Convert.ToString(r.DataReader.GetValue(6));
                No_CollectionCde = Convert.ToString(r.DataReader.GetValue(7));
            }), null, null, true);
            // Only fills the label and receiving store when still empty, so values already typed
            // or set by the caller are kept.
            if (Libelle == "") Libelle = LibelleCde;
            if (MagRec == "" && MagCde != "") MagRec = MagCde;
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            // Without an order the dialog stays open and a hotspot points at the order button.
            if (No_EntCde == "")
            {
                new VCtrlHotSpot(vBCde, 150994945);
                return;
            }
            // A new single-store receipt needs an existing store; when CheckMustExist fails the
            // dialog stays open.
            if (EntMultiMvt == "" && AllMagasin == TSaisieRecCde.Magasin && !avMagasinRec.CheckMustExist(true)) return;
            long multi;
            // A non-numeric EntMultiMvt skips this save, leaves EngOk false and still closes with
            // OK.
            if (EntMultiMvt != "" && long.TryParse(EntMultiMvt, out multi))
            {
                SGBDM.Action(this, c =>
                {
                    // Loads every entry of the multi-receipt so the four header values are applied
                    // to all of them before the single SauveEntete.
                    MetierEntrer m = MetierEntrer.LoadReceptionMulti(c, multi, null);
                    m.SetAllLibelle(Libelle);
                    m.SetAllMemo(Memo);
                    m.SetAllDateEnt(DateMvt);
                    m.SetAllFrais(Frais);
                    m.SauveEntete(c);
                }, null, null, true);
                EngOk = true;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
