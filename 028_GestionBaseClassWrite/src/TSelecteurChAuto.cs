/*
 * Defines the selectors of an automatic-change parameter set and their collection. Each selector
 * stores a lowercased label, parameter text, a rounding condition, a decimal value, a type kept as
 * int and a quarantine flag, and sets _Modifier only on real changes. The collection can be
 * refilled from two other collections. When written, it first deletes rows that were loaded
 * initially but are no longer present, then writes every current item.
 */
using System;

using RepCommon.TInstruction;
using RepGestionBase.Replication;
using TemplateObjet;
using RepCommon;

namespace GestionBase.ClassWrite
{
    public class TSelecteurChAuto : TClassWrite
    {
        /// <summary>
        /// A format string whose {0} takes the selected columns; it joins article with critmod,
        /// libtaille and modele through left joins, so articles lacking those rows are kept with
        /// nulls.
        /// </summary>
        public const string ControleFiltre = "SELECT a.no_article, {0} FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele)";

        internal string _I_No_SelecteurChAuto = "";

        /// <summary>
        /// Référence interne du paramètre changement auto au quel ce sélecteur appartient
        /// </summary>
        public string No_ParamChAuto
        {
            get { return _C_No_ParamChAuto; }
            set
            {
                if (_C_No_ParamChAuto != value)
                {
                    _C_No_ParamChAuto = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_No_ParamChAuto;

        /// <summary>
        /// Définie sur quoi le selecteur porte
        /// </summary>
        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                // Lowercased before comparing and storing; a null value throws.
                if (_C_Libelle != value.ToLower())
                {
                    _C_Libelle = value.ToLower();
                    _Modifier = true;
                }
            }
        }
        internal string _C_Libelle = "";

        /// <summary>
        /// Paramètre de la fonction auto
        /// </summary>
        public string ParamSelecteur
        {
            get { return _C_ParamSelecteur; }
            set
            {
                if (_C_ParamSelecteur != value)
                {
                    _C_ParamSelecteur = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_ParamSelecteur = "";

        /// <summary>
        /// Condition d'arrondi
        /// </summary>
        public string Arrondi
        {
            get { return _C_Arrondi; }
            set
            {
                if (_C_Arrondi != value)
                {
                    _C_Arrondi = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_Arrondi = "";

        public decimal Donnee
        {
            get { return _C_Donnee; }
            set
            {
                if (_C_Donnee != value)
                {
                    _C_Donnee = value;
                    _Modifier = true;
                }
            }
        }
        internal decimal _C_Donnee = 0;

        public TypeSelecteurChAuto Type
        {
            // The stored int is cast without a check, so a value outside TypeSelecteurChAuto comes
            // back as an unnamed enum value.
            get { return (TypeSelecteurChAuto)_C_Type; }
            set
            {
                if (_C_Type != (int)value)
                {
                    _C_Type = (int)value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_Type;

        /// <summary>
        /// Permet d'isoler l'objet
        /// </summary>
        public int Quarantaine
        {
            get { return _C_Quarantaine; }
            set
            {
                if (_C_Quarantaine != value)
                {
                    _C_Quarantaine = value;
                    _Modifier = true;
                }
            }
        }
        internal int _C_Quarantaine = 0;
    }

    public class TSelecteurChAutos : TClassWrites<TSelecteurChAuto>
    {
        public void Implementation(TClassWrites ClassWrites1, TClassWrites ClassWrites2)
        {
            // Clears first, then appends the first collection's items and then the second's,
            // without removing duplicates; an item of another type in either collection throws
            // InvalidCastException.
            Clear();
            foreach (TSelecteurChAuto Selecteur in ClassWrites1)
            {
                Add(Selecteur);
            }

            foreach (TClassWrite Selecteur in ClassWrites2)
            {
                Add((TSelecteurChAuto)Selecteur);
            }
        }

        public override Instructions InstructionWrite()
        {
            Instructions Instructions = new Instructions();

            // Only items that are in the initial list but absent by No_Interne from the current
            // items get a delete; with initial A, B, C and current A, C, only B is deleted.
            if (base._ListeNoInitial != null)
            {
                foreach (TClassWrite Item in base._ListeNoInitial)
                {
                    if (base.RetClassWrite(Item.No_Interne) == null)
                    {
                        InstructionDelete I = new InstructionDelete(GetNameTable(), Item.No_Interne);
                        Instructions.Add(I);
                    }
                }
            }

            // Deletes are queued before every current item's own write instructions.
            foreach (TClassWrite Item in this)
            {
                Instructions.Add(Item.InstructionWrite());
            }

            return Instructions;
        }
    }
}
