/*
 * Collection of selectors that can split itself into gift and non-gift copies and be rebuilt from
 * two other collections. When written, it emits delete instructions for removed selectors before
 * the writes of the remaining ones.
 */
namespace GestionBase.ClassWrite
{
    using RepCommon;
    using RepGestionBase.Replication;
    using System;

    public class TSelecteurs : TClassWrites<TSelecteur>
    {
        /// <summary>
        /// The Cadeaux test splits the list in two: each selector lands in exactly one of
        /// CloneCadeaux or CloneArticle, and what lands there is its Clone result, not the
        /// original.
        /// </summary>
        public TSelecteurs CloneCadeaux()
        {
            TSelecteurs selecteurs = new TSelecteurs();
            foreach (TSelecteur selecteur in this)
            {
                if (selecteur.Type == TypeSelecteur.Cadeaux)
                {
                    selecteurs.Add((TSelecteur) selecteur.Clone());
                }
            }
            return selecteurs;
        }

        public TSelecteurs CloneArticle()
        {
            TSelecteurs selecteurs = new TSelecteurs();
            foreach (TSelecteur selecteur in this)
            {
                if (selecteur.Type != TypeSelecteur.Cadeaux)
                {
                    selecteurs.Add((TSelecteur) selecteur.Clone());
                }
            }
            return selecteurs;
        }

        /// <summary>
        /// Clears and refills the list with the same objects, not copies; an element that is not a
        /// TSelecteur makes either loop throw InvalidCastException.
        /// </summary>
        public void Implementation(TClassWrites ClassWrites1, TClassWrites ClassWrites2)
        {
            base.Clear();
            foreach (TSelecteur c in ClassWrites1)
            {
                this.Add(c);
            }
            foreach (TClassWrite c in ClassWrites2)
            {
                this.Add((TSelecteur)c);
            }
        }

        public override Instructions InstructionWrite()
        {
            Instructions instructions = new Instructions();
            TClassWrite classe;
            // Any initial entry whose No_Interne is no longer found gets a delete on this table.
            // For example, initial A,B and current B,C give delete A, then writes for B and C.
            if (this._ListeNoInitial != null)
            {
                foreach (object no in this._ListeNoInitial)
                {
                    classe = (TClassWrite) no;
                    if (base.RetClassWrite(classe.No_Interne) == null)
                    {
                        InstructionDelete delete = new InstructionDelete(base.GetNameTable(), classe.No_Interne);
                        instructions.Add(delete);
                    }
                }
            }
            // Every current selector is written after all the deletes, whether or not it changed.
            foreach (TClassWrite c in this)
            {
                classe = (TClassWrite) c;
                instructions.Add(classe.InstructionWrite());
            }
            return instructions;
        }
    }
}
