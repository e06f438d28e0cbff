/*
 * Shows the payment types as a two-column list, filled from the reglement table when the form is
 * first shown. Activating a row stores its code in Ret and closes the form with OK. Escape closes
 * it with Cancel and leaves Ret empty, so callers should check DialogResult or an empty Ret.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using RepGestionSQL;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Aide aux règlements (F2 de la fenêtre de vente) : la liste des types de règlement ; le
    /// code du type choisi (Ret) va dans la zone de recherche, qui le reconnaît comme règlement.
    /// </summary>
    public class AideReglement : VForm
    {
        private readonly ListView _Liste = new ListView();
        /// <summary>
        /// Stays "" until a row is activated, so Ret is still empty after Cancel.
        /// </summary>
        private string _Ret = "";

        public AideReglement()
        {
            Text = LoadPack.Translate("Aide sur les règlements");
            ClientSize = new Size(420, 320);
            StartPosition = FormStartPosition.CenterParent;
            _Liste.Dock = DockStyle.Fill;
            _Liste.View = View.Details;
            _Liste.FullRowSelect = true;
            _Liste.MultiSelect = false;
            _Liste.HideSelection = false;
            _Liste.Columns.Add(LoadPack.Translate("Code"), 90);
            _Liste.Columns.Add(LoadPack.Translate("Règlement"), 300);
            // Double-click and Enter on a row both raise ItemActivate, so both go through Choisir.
            _Liste.ItemActivate += delegate { Choisir(); };
            _Liste.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                // Cancelling this way leaves _Ret untouched.
                if (e.KeyCode == Keys.Escape) { DialogResult = DialogResult.Cancel; Close(); }
            };
            Controls.Add(_Liste);
            FocusControl = _Liste;
            Shown += AideReglement_Shown;
        }

        /// <summary>Code du type de règlement choisi ("" sans choix).</summary>
        public string Ret
        {
            get { return _Ret; }
        }

        /// <summary>Les types de règlement, par code.</summary>
        private void AideReglement_Shown(object sender, EventArgs e)
        {
            SQLDirectReader lecture = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions,
                "SELECT type_reg, libelle FROM reglement ORDER BY type_reg");
            lecture.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    _Liste.Items.Add(new ListViewItem(new string[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1) }));
                }
            };
            lecture.Execute(null);
            // Preselecting the first row lets Enter choose it at once. With an empty table nothing
            // is selected, and Choisir then does nothing.
            if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
        }

        private void Choisir()
        {
            // An activation with no selected row leaves the dialog open.
            if (_Liste.SelectedItems.Count == 0) return;
            // An item's Text is its first column, the type_reg code, not the label.
            _Ret = _Liste.SelectedItems[0].Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
