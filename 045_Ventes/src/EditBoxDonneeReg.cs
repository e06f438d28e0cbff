/*
 * Edits the data of a payment in a single text box whose meaning follows the stored payment
 * behaviour. The Donnee getter parses the text into a decimal or a date, or keeps it as text, and
 * pairs it with that behaviour. The setter takes the same pair back and keeps the behaviour for
 * later reads. PTDonneeReg formats such a pair for display through the same Texte conversion.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Listes;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace Ventes
{
    /// <summary>
    /// Saisie de la donnée d'un règlement selon son comportement : un taux ou une valeur (indexé,
    /// intervalle de remise), une échéance (date), sinon un texte (numéro, carte, raison). Donnee
    /// rend et reçoit {valeur, comportement du règlement}.
    /// </summary>
    public class EditBoxDonneeReg : ControlSaisie, iDefaut
    {
        /// <summary>
        /// Stays Aucun until the setter receives a pair carrying a ComportementReglement, so until
        /// then the getter returns plain text.
        /// </summary>
        private ComportementReglement _Comportement = ComportementReglement.Aucun;

        public EditBoxDonneeReg()
            : base(new TextBox())
        {
        }

        private static bool _EstNombre(ComportementReglement Comportement)
        {
            return (Comportement & (ComportementReglement.Indexe | ComportementReglement.IntervalleRemise)) != 0;
        }

        private static bool _EstDate(ComportementReglement Comportement)
        {
            return (Comportement & ComportementReglement.DateReglement) == ComportementReglement.DateReglement;
        }

        public override object Donnee
        {
            get
            {
                string texte = Control.Text.Trim();
                object valeur = texte;
                // The number test comes first, so a behaviour with both a number flag and
                // DateReglement is read as a number.
                if (_EstNombre(_Comportement))
                {
                    decimal d;
                    // Unparsable text gives 0 rather than an error. NumberStyles.Any accepts
                    // thousands separators, signs and currency symbols.
                    valeur = decimal.TryParse(texte, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : 0m;
                }
                else if (_EstDate(_Comportement))
                {
                    DateTime dt;
                    // Unparsable text gives DateTime.MinValue, which Texte turns back into an
                    // empty field.
                    valeur = DateTime.TryParse(texte, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt) ? dt : DateTime.MinValue;
                }
                return new object[] { valeur, _Comportement };
            }
            set
            {
                object[] donnees = value as object[];
                // A value that is not such a pair leaves the current behaviour unchanged, and only
                // its text is shown.
                if (donnees != null && donnees.Length > 1 && donnees[1] is ComportementReglement)
                    _Comportement = (ComportementReglement)donnees[1];
                Control.Text = Texte(donnees != null && donnees.Length > 0 ? donnees[0] : value);
            }
        }

        private static string Texte(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull) return "";
            if (Valeur is DateTime) return ((DateTime)Valeur) == DateTime.MinValue ? "" : ((DateTime)Valeur).ToShortDateString();
            return Convert.ToString(Valeur, CultureInfo.CurrentCulture);
        }

        /// <summary>Vide la saisie.</summary>
        public void Defaut()
        {
            Control.Text = "";
        }

        /// <summary>
        /// Texte de la colonne "Donnée" des règlements : la valeur de {valeur, comportement}, un
        /// intervalle de remise (sans TVA) s'affichant en pourcentage.
        /// </summary>
        public static string PTDonneeReg(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            object o = Reader != null && Reader.Length > 0 ? Reader[0] : null;
            object[] donnees = o as object[];
            if (donnees == null) return Texte(o);
            // The mask keeps IntervalleRemise only when IntervalleRemiseTVA is not also set. A
            // stored 0.15 then shows as 15 % through the P format, while any other value goes
            // through Texte.
            if (donnees.Length > 1 && donnees[1] is ComportementReglement && donnees[0] is decimal
                && ((ComportementReglement)donnees[1] & (ComportementReglement.IntervalleRemise | ComportementReglement.IntervalleRemiseTVA)) == ComportementReglement.IntervalleRemise)
                return ((decimal)donnees[0]).ToString("P", CultureInfo.CurrentCulture);
            return donnees.Length > 0 ? Texte(donnees[0]) : "";
        }
    }
}
