using System;
using System.Drawing;
using System.Windows.Forms;
using AvTextBox;
using LoadResources;
using VegaControl;

namespace Mouvements
{
    /// <summary>
    /// Cartouche des entêtes de bon : le genre et le code du bon (« nouveau » tant qu'il n'est pas
    /// enregistré) et sa collection, obligatoire et figée une fois le bon enregistré.
    /// </summary>
    public class CartoucheBon : VUserControl
    {
        private readonly VLabel vLabelBon = new VLabel();
        private readonly VLabel vLabelCollection = new VLabel();
        public readonly AvCollection avRechFileCollection = new AvCollection();

        public CartoucheBon()
        {
            vLabelBon.AutoSize = true;
            vLabelBon.Location = new Point(8, 4);
            vLabelCollection.AutoSize = true;
            vLabelCollection.Location = new Point(8, 25);
            vLabelCollection.Text = LoadPack.Translate("Collection");
            avRechFileCollection.Location = new Point(106, 21);
            avRechFileCollection.Size = new Size(188, 21);
            avRechFileCollection.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            avRechFileCollection.HideCheckBox = true;
            Controls.Add(vLabelBon);
            Controls.Add(vLabelCollection);
            Controls.Add(avRechFileCollection);
            Size = new Size(300, 47);
        }

        /// <summary>
        /// Montre le bon : son genre (TypeBon, TypeRealMvt...), son code (vide : nouveau bon) et sa collection.
        /// </summary>
        public void SetCartoucheBon(string Code, string No_Collection, Enum TypeBon)
        {
            string genre = TypeBon == null ? "" : TypeBon.ToString();
            vLabelBon.Text = string.IsNullOrEmpty(Code) || Code == "0"
                ? LoadPack.Translate("Nouveau bon") + " (" + genre + ")"
                : genre + " n° " + Code;
            avRechFileCollection.Choix = No_Collection ?? "";
            avRechFileCollection.Enabled = string.IsNullOrEmpty(Code) || Code == "0";
        }

        public string No_Collection
        {
            get { return avRechFileCollection.Choix; }
        }

        /// <summary>
        /// Vrai quand la collection est choisie (sinon elle est signalée).
        /// </summary>
        public bool CheckDatas()
        {
            return avRechFileCollection.CheckMustExist(true);
        }
    }
}
