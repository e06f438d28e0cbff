using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TemplateObjet;

namespace GestionVte.Tactile
{
    /// <summary>
    /// Une touche d'un clavier tactile : son libellé et les frappes qu'elle envoie (syntaxe de
    /// SendKeys, par exemple "{F2}" ou "%a"), à la fenêtre qui a le focus.
    /// </summary>
    [Serializable]
    public class ToucheTactile
    {
        public string Libelle = "";
        public string Frappes = "";
    }

    /// <summary>
    /// Les touches d'un clavier tactile, dans leur ordre.
    /// </summary>
    public class ToucheTactiles : List<ToucheTactile>
    {
    }

    /// <summary>
    /// Un clavier tactile tel que la table clavierstactile le garde (colonne donnees) : la taille
    /// des touches en pixels et les touches.
    /// </summary>
    [Serializable]
    public class ToucheTactilesXML : SerializableXml<ToucheTactilesXML>
    {
        public int Taille = 60;
        public List<ToucheTactile> Touches = new List<ToucheTactile>();

        public ToucheTactiles GetToucheTactiles()
        {
            ToucheTactiles T = new ToucheTactiles();
            T.AddRange(Touches);
            return T;
        }
    }

    /// <summary>
    /// Le panneau d'un clavier tactile : Build y place une touche carrée de Taille pixels par
    /// touche, en une colonne (Vertical) ou en une ligne, et se met à la mesure. Une touche
    /// envoie ses frappes sans prendre le focus.
    /// </summary>
    public class ControleTactile : UserControl
    {
        public void Build(ToucheTactiles Touches, int Taille, bool Vertical)
        {
            SuspendLayout();
            Controls.Clear();
            if (Taille <= 0) Taille = 60;
            int Position = 0;
            foreach (ToucheTactile Touche in Touches)
            {
                Bouton B = new Bouton(Touche.Frappes);
                B.Text = Touche.Libelle;
                B.Size = new Size(Taille, Taille);
                B.Location = Vertical ? new Point(0, Position) : new Point(Position, 0);
                Controls.Add(B);
                Position += Taille;
            }
            if (Vertical) Size = new Size(Taille, Math.Max(Position, Taille));
            else Size = new Size(Math.Max(Position, Taille), Taille);
            ResumeLayout();
        }

        /// <summary>
        /// Bouton qui ne prend pas le focus, pour que les frappes aillent au champ en cours.
        /// </summary>
        private class Bouton : Button
        {
            private readonly string _Frappes;

            public Bouton(string Frappes)
            {
                _Frappes = Frappes ?? "";
                SetStyle(ControlStyles.Selectable, false);
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);
                if (_Frappes != "") SendKeys.Send(_Frappes);
            }
        }
    }
}
