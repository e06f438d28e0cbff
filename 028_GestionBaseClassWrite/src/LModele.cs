/*
 * Model record extended with a sub-family and a tax group, both created with the instance and
 * marked NonWrited; callers such as LCritmod set the tax group's reference country and date before
 * reading.
 */
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Modèle
    /// </summary>
    public class LModele : AModele
    {
        [NonWrited]
        internal TSous_Famille _Sous_Famille = new TSous_Famille();
        [NonWrited]
        internal LGroupe_Taxe _Groupe_Taxe = new LGroupe_Taxe();

        public LGroupe_Taxe Groupe_Taxe { get { return _Groupe_Taxe; } }
        public TSous_Famille Sous_Famille { get { return _Sous_Famille; } }

        public LModele() : base() { }
    }
}
