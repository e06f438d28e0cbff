namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Grille de tailles d'un modèle : ses tailles (libtaille) rangées par ordre.
    /// </summary>
    public class TGrille_Taille
    {
        public readonly TClassWrites<TLibTaille> LibTailles = new TClassWrites<TLibTaille>();

        /// <summary>
        /// Ajoute la taille de ce numéro (une seule fois) et la rend.
        /// </summary>
        public TLibTaille Ajouter(string No_LibTaille, string Libelle, int Ordre)
        {
            TLibTaille t = LibTailles.RetClassWrite(No_LibTaille);
            if (t == null)
            {
                t = new TLibTaille { _I_No_LibTaille = No_LibTaille, _C_Libelle = Libelle ?? "", _C_Ordre = Ordre };
                LibTailles.Add(t);
            }
            return t;
        }
    }
}
