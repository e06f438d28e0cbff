using System;
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl.Templates
{
    /// <summary>
    /// Modèles de boutons : chacun donne son libellé et son icône quand le designer n'en met pas.
    /// Plusieurs noms désignent le même modèle.
    /// </summary>
    public enum VButtonTemplateType
    {
        /// <summary>
        /// Normal and Standard give no label and no icon.
        /// </summary>
        Normal,
        Standard,
        Ok,
        OK,
        btn_Ok,
        Valider,
        Validate,
        Annuler,
        Cancel,
        ButtonCancel,
        btn_Annuler,
        btCancel_32x32,
        Cancel56,
        Fermer,
        Close,
        ButtonClose,
        Quitter,
        btReturn_32x32,
        Appliquer,
        Apply,
        Creer,
        Create,
        Ajouter,
        Modifier,
        Modify,
        Supprimer,
        Delete,
        Retirer,
        Impression
    }

    /// <summary>
    /// Taille d'icône des modèles de boutons ; vaut son nombre de pixels.
    /// </summary>
    public struct TailleIcone
    {
        /// <summary>
        /// The constructor is private, so these two are the only sizes.
        /// </summary>
        public static readonly TailleIcone Taille_16x16 = new TailleIcone(16);
        public static readonly TailleIcone Taille_32x32 = new TailleIcone(32);

        private readonly int _Pixels;

        private TailleIcone(int pixels)
        {
            _Pixels = pixels;
        }

        /// <summary>
        /// Usable wherever a pixel count is expected: Taille_32x32 gives 32.
        /// </summary>
        public static implicit operator int(TailleIcone t)
        {
            return t._Pixels;
        }
    }

    /// <summary>
    /// Bouton d'après un modèle (OK, Annuler, Fermer ...).
    /// </summary>
    public class VButtonTemplate : VButton
    {
        private VButtonTemplateType _ButtonTemplate = VButtonTemplateType.Normal;

        public VButtonTemplateType ButtonTemplate
        {
            get { return _ButtonTemplate; }
            set
            {
                // The label and icon only fill an empty Text or ImageFromIconPack. Designer values
                // are kept, and a later change of template does not replace text already set.
                _ButtonTemplate = value;
                string libelle, icone;
                Modele(value, out libelle, out icone);
                if (string.IsNullOrEmpty(Text))
                    Text = libelle;
                if (string.IsNullOrEmpty(ImageFromIconPack))
                    ImageFromIconPack = icone;
            }
        }

        /// <summary>Libellé et icône d'un modèle (vides pour Normal / Standard).</summary>
        public static void Modele(VButtonTemplateType type, out string libelle, out string icone)
        {
            switch (type)
            {
                case VButtonTemplateType.Ok: case VButtonTemplateType.OK: case VButtonTemplateType.btn_Ok:
                    // "&" marks the Alt shortcut letter. Annuler takes A, so Appliquer uses P.
                    libelle = "&OK"; icone = "Ok"; break;
                case VButtonTemplateType.Valider: case VButtonTemplateType.Validate:
                    libelle = "&Valider"; icone = "Valider"; break;
                case VButtonTemplateType.Annuler: case VButtonTemplateType.Cancel: case VButtonTemplateType.ButtonCancel:
                case VButtonTemplateType.btn_Annuler: case VButtonTemplateType.btCancel_32x32: case VButtonTemplateType.Cancel56:
                    libelle = "&Annuler"; icone = "Annuler"; break;
                case VButtonTemplateType.Fermer: case VButtonTemplateType.Close: case VButtonTemplateType.ButtonClose:
                case VButtonTemplateType.Quitter: case VButtonTemplateType.btReturn_32x32:
                    libelle = "&Fermer"; icone = "Fermer"; break;
                case VButtonTemplateType.Appliquer: case VButtonTemplateType.Apply:
                    libelle = "A&ppliquer"; icone = "Appliquer"; break;
                case VButtonTemplateType.Creer: case VButtonTemplateType.Create: case VButtonTemplateType.Ajouter:
                    libelle = "&Créer"; icone = "Creer"; break;
                case VButtonTemplateType.Modifier: case VButtonTemplateType.Modify:
                    libelle = "&Modifier"; icone = "Modifier"; break;
                case VButtonTemplateType.Supprimer: case VButtonTemplateType.Delete: case VButtonTemplateType.Retirer:
                    libelle = "&Supprimer"; icone = "Supprimer"; break;
                case VButtonTemplateType.Impression:
                    libelle = "&Imprimer"; icone = "Imprimer"; break;
                default:
                    // The label is empty but the icon is null, so the empty-icon test above fills
                    // ImageFromIconPack with null.
                    libelle = ""; icone = null; break;
            }
        }
    }

    /// <summary>
    /// Bandeau d'explication en haut d'une fenêtre : une icône et un texte.
    /// </summary>
    public class VExplainations : VLabel
    {
        public VExplainations()
        {
            ImageAlign = ContentAlignment.TopLeft;
            TextAlign = ContentAlignment.MiddleLeft;
        }
    }
}

namespace VegaControl.Block
{
    /// <summary>
    /// Bouton titre d'un bloc : TitreInfo en libellé, InfoFormation en petit dessous.
    /// </summary>
    public class VChoixBouton : VButton
    {
        private string _InfoFormation = "";

        public string TitreInfo
        {
            // An alias of Text.
            get { return Text; }
            set { Text = value; }
        }

        public string InfoFormation
        {
            get { return _InfoFormation; }
            // Null is stored as "", and the button is redrawn to show the change.
            set { _InfoFormation = value ?? ""; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (_InfoFormation.Length == 0)
                return;
            // 1.5 points smaller than the button font, never under 6 points.
            using (Font petite = new Font(Font.FontFamily, Math.Max(6f, Font.Size - 1.5f)))
            {
                int h = petite.Height;
                // Drawn only if the title line, this line and 4 px fit. With heights 16 and 13,
                // the button needs at least 33 px.
                if (Height < Font.Height + h + 4)
                    return;
                // The line sits 3 px above the bottom with 4 px side margins. Text that is too
                // long ends with an ellipsis.
                Rectangle r = new Rectangle(4, Height - h - 3, Width - 8, h);
                TextRenderer.DrawText(pevent.Graphics, _InfoFormation, petite, r, SystemColors.GrayText,
                    TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
