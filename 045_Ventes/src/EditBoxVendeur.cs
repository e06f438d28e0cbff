using System;
using System.Windows.Forms;
using LienSGBDM;
using Listes;
using RepGestionSQL;

namespace Ventes
{
    /// <summary>
    /// Saisie du vendeur d'une ligne par son code. Donnee rend {code, nom, prénom, n° du vendeur}
    /// (la forme que lit LVendeur.CreateOnSaisie), ou null si le code n'est pas un vendeur.
    /// </summary>
    public class EditBoxVendeur : ControlSaisie, iDefaut
    {
        public EditBoxVendeur()
            : base(new TextBox())
        {
        }

        public override object Donnee
        {
            get
            {
                int code;
                if (!int.TryParse(Control.Text.Trim(), out code)) return null;
                object[] ret = null;
                SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions,
                    "SELECT code_vendeur, nom, prenom, no_vendeur FROM vendeur WHERE code_vendeur = " + code);
                reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
                {
                    if (Result.DataReader.Read())
                        ret = new object[] { Convert.ToInt32(Result.DataReader.GetValue(0)), Convert.ToString(Result.DataReader.GetValue(1)), Convert.ToString(Result.DataReader.GetValue(2)), Convert.ToString(Result.DataReader.GetValue(3)) };
                };
                reader.Execute(null);
                return ret;
            }
            set
            {
                object o = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                Control.Text = o == null || o is DBNull ? "" : Convert.ToString(o);
            }
        }

        /// <summary>Vide la saisie.</summary>
        public void Defaut()
        {
            Control.Text = "";
        }
    }
}
