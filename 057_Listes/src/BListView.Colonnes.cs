using System;
using System.Collections.Generic;

namespace Listes
{
    /// <summary>Une colonne change de place : ses positions avant et après.</summary>
    public class EventArgsColonneChange : EventArgs
    {
        public readonly BColumnHeader Colonne;
        public readonly int Ancienne;
        public readonly int Nouvelle;

        public EventArgsColonneChange(BColumnHeader Colonne, int Ancienne, int Nouvelle)
        {
            this.Colonne = Colonne;
            this.Ancienne = Ancienne;
            this.Nouvelle = Nouvelle;
        }
    }

    public partial class BListView
    {
        public delegate void PChangeColonneDePlace(object sender, EventArgsColonneChange e);

        /// <summary>Une case va être saisie : Valide à false la refuse (après CanEditLine).</summary>
        public event PEdit EvColonneEdit;
        /// <summary>Une colonne change de place d'affichage (PosIndex).</summary>
        public event PChangeColonneDePlace ChangeColonneDePlace;
        /// <summary>La largeur d'une colonne a changé.</summary>
        public event EventHandler EventResizeColonne;
        /// <summary>Une colonne a été montrée ou cachée.</summary>
        public event EventHandler EvVisibleColonne;
        /// <summary>Les largeurs gardées des colonnes viennent d'être reprises (UpdateIU).</summary>
        public event EventHandler ApresRestaureColonnes;
        /// <summary>Les colonnes viennent de reprendre leurs largeurs d'origine (DefautColonnes).</summary>
        public event EventHandler ApresDefautColonne;

        private Dictionary<BColumnHeader, int> _LargeursDefaut;
        private bool _RestaureEnCours;

        /// <summary>La saisie de la case est-elle permise par EvColonneEdit.</summary>
        internal bool AccepteEditionColonne(EventArgsEdit e)
        {
            if (EvColonneEdit != null) EvColonneEdit(this, e);
            return e.Valide;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (_LargeursDefaut == null) NoteLargeursDefaut();
        }

        internal void OnColonneRedimensionnee(BColumnHeader Colonne)
        {
            if (!_RestaureEnCours && EventResizeColonne != null) EventResizeColonne(Colonne, EventArgs.Empty);
        }

        internal void OnColonneVisible(BColumnHeader Colonne)
        {
            if (EvVisibleColonne != null) EvVisibleColonne(Colonne, EventArgs.Empty);
        }

        /// <summary>Note les largeurs d'origine des colonnes (avant tout changement).</summary>
        private void NoteLargeursDefaut()
        {
            _LargeursDefaut = new Dictionary<BColumnHeader, int>();
            foreach (BColumnHeader c in _Columns) _LargeursDefaut[c] = c.Width;
        }

        /// <summary>Donne à la colonne la place d'affichage Position (PosIndex).</summary>
        public void DeplaceColonne(BColumnHeader Colonne, int Position)
        {
            int ancienne = Colonne.PosIndex;
            if (ancienne == Position || !ColumnMove) return;
            foreach (BColumnHeader c in _Columns)
            {
                if (c == Colonne) continue;
                if (ancienne < Position && c.PosIndex > ancienne && c.PosIndex <= Position) c.PosIndex--;
                else if (ancienne > Position && c.PosIndex >= Position && c.PosIndex < ancienne) c.PosIndex++;
            }
            Colonne.PosIndex = Position;
            if (ChangeColonneDePlace != null) ChangeColonneDePlace(this, new EventArgsColonneChange(Colonne, ancienne, Position));
            Invalidate();
        }

        /// <summary>Rend aux colonnes leurs largeurs d'origine.</summary>
        public void DefautColonnes()
        {
            if (_LargeursDefaut != null)
            {
                _RestaureEnCours = true;
                try
                {
                    foreach (KeyValuePair<BColumnHeader, int> kv in _LargeursDefaut) kv.Key.Width = kv.Value;
                }
                finally
                {
                    _RestaureEnCours = false;
                }
            }
            if (ApresDefautColonne != null) ApresDefautColonne(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>Reprend les largeurs gardées (réglages de confort) puis lève ApresRestaureColonnes.</summary>
        private void RestaureColonnes(TemplateObjet.UserConfort UserConfort)
        {
            if (_LargeursDefaut == null) NoteLargeursDefaut();
            _RestaureEnCours = true;
            try
            {
                foreach (BColumnHeader c in _Columns)
                    c.Width = Convert.ToInt32(UserConfort.LoadParam(CleSauvegarde + ".Colonne" + c.Index, c.Width));
            }
            finally
            {
                _RestaureEnCours = false;
            }
            if (ApresRestaureColonnes != null) ApresRestaureColonnes(this, EventArgs.Empty);
        }
    }
}
