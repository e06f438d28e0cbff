/*
 * Binds a fiche to a browse list whose rows keep a typed object just past their columns, so
 * subclasses can read the selected row's object.
 */
using AvForm;
using Browse;
using GestionBase;
using GestionBase.ClassWrite;
using Listes;
using System;

namespace TelleLio.Lieur
{
    [Obsolete]
    public abstract class TWriteClassLieurFiche<T> : LieurFiche where T : ITClassWrite
    {
        private int _Index;

        /// <summary>
        /// The column count at construction is the slot index of that object.
        /// </summary>
        public TWriteClassLieurFiche(BrowseClassWrites Liste) : base(Liste) => _Index = Liste.Columns.Count;

        protected T _Retour()
        {
            return (T)_Liste.Items[_Liste.Selected].data[_Index].donnee;
        }

        protected string _Control(string Donnee)
        {
            // Both null and "%nil%" become an empty string.
            if (Donnee == null || Donnee == "%nil%")
            {
                return "";
            }
            else
            {
                return Donnee;
            }
        }
    }
}
