using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>Zone de saisie posée sur une case éditée ; AvTextBox en dérive ses zones (AvRControl...).</summary>
    public partial class ControlSaisie
    {
        private Control _Control;

        public ControlSaisie(Control Control)
        {
            _Control = Control;
        }

        public Control Control
        {
            get { return _Control; }
            protected set { _Control = value; }
        }

        /// <summary>Valeur saisie ; par défaut le texte de la zone.</summary>
        public virtual object Donnee
        {
            get { return _Control.Text; }
            set { _Control.Text = (value == null) ? "" : Convert.ToString(value); }
        }
    }

    /// <summary>Saisie d'une case : ligne, colonne, zone de saisie ; Valide à false refuse la valeur.</summary>
    public partial class EventArgsEdit : EventArgs
    {
        public int Ligne;
        public int Colonne;
        public BColumnHeader Column;
        public ControlSaisie ControlSaisie;
        public bool Valide = true;

        public EventArgsEdit(int Ligne, BColumnHeader Column, ControlSaisie ControlSaisie)
        {
            this.Ligne = Ligne;
            this.Column = Column;
            this.Colonne = (Column != null) ? Column.Index : -1;
            this.ControlSaisie = ControlSaisie;
        }
    }

    /// <summary>Cases cochées ou décochées : les lignes touchées et la colonne.</summary>
    public class EventArgsCheckBox : EventArgs
    {
        public BListViewItem[] Items;
        public BColumnHeader Column;

        public EventArgsCheckBox(BListViewItem[] Items, BColumnHeader Column)
        {
            this.Items = Items;
            this.Column = Column;
        }
    }

    /// <summary>Liste construite : ses lignes.</summary>
    public class EventBrowseArgs : EventArgs
    {
        public BListViewItemCollection Items;

        public EventBrowseArgs(BListViewItemCollection Items)
        {
            this.Items = Items;
        }
    }

    /// <summary>
    /// Création, modification ou suppression demandée : la référence choisie, le contexte transmis à la
    /// fenêtre de saisie ; Cancel à true arrête l'action.
    /// </summary>
    public class BrowseEventDataArgs : EventRecord
    {
        public object ChampDeSelection;
        public object BrowseContext = null;
        public bool Cancel = false;
        public BListViewItem[] Items;

        public BrowseEventDataArgs(object ChampDeSelection, BListViewItem[] Items)
        {
            this.ChampDeSelection = ChampDeSelection;
            this.Items = Items;
        }
    }

    public delegate void EventBrowse(object sender, EventBrowseArgs e);
    public delegate void EventData(object sender, BrowseEventDataArgs e);

    /// <summary>Fenêtre de saisie ouverte par une liste (TypeFormSaisie).</summary>
    public interface IBrowseRecordFormTemplate
    {
        AvForm.VForm CreateRecordWindow(Form Parent);
        void SetBrowseContext(object Data);
        void SetAgainFlag(bool Again);
        void LoadData(object Ref, bool Clone = false, string NamePluginsAddons = "");
        /// <summary>Supprime les enregistrements donnés par leurs références (et marques de quarantaine).</summary>
        void DeleteData(object[] References, object[] Quarantaine);
        bool GetIfRecordValidated();
        bool GetIfWantToBeRecalled();
        object GetActiveReference();
    }

    /// <summary>La fenêtre qui contient une fenêtre de saisie.</summary>
    public interface IBrowseRecordFormTemplateContainer
    {
        IBrowseRecordFormTemplate GetContain();
    }
}
