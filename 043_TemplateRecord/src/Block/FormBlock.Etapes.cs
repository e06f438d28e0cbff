using System.Windows.Forms;
using TemplateRecord.Block.BlockParametre;

namespace TemplateRecord.Block
{
    /// <summary>Fenêtre à étapes : un bloc y demande l'étape qui suit la sienne.</summary>
    public interface IEtapes
    {
        void EtapeSuivante(VBlockSaisie Block);
    }

    public partial class VBlockSaisie
    {
        /// <summary>L'étape du bloc est faite : sa fenêtre montre l'étape active suivante.</summary>
        protected void OnEnregistrementSuivant()
        {
            IEtapes f = FindForm() as IEtapes;
            if (f != null) f.EtapeSuivante(this);
        }
    }

    public partial class FormBlock<T> : IEtapes
    {
        /// <summary>Montre l'étape active qui suit celle du bloc Block.</summary>
        public void EtapeSuivante(VBlockSaisie Block)
        {
            if (_Parametre == null) return;
            int i = _Parametre.ListBlock.FindIndex(p => p.Block == Block);
            if (i < 0) return;
            for (int j = i + 1; j < _Parametre.ListBlock.Count; j++)
            {
                ParametreIBlock p = _Parametre.ListBlock[j];
                if (p.Actif && p.Block != null)
                {
                    Montre(p);
                    return;
                }
            }
        }
    }
}
