/*
 * Typed collection of TMembre items, adding nothing to its generic base.
 */
using System.Data.SqlClient;

using TemplateObjet;
using RepCommon;
using GestionBase.ClassRead;
using RepGestionSQL;
using GestionBase.ClassWrite.StuctureTable;

namespace GestionBase.ClassWrite
{
    public class TMembres : TClassWrites<TMembre>
    {
        public TMembres()
            : base()
        {
        }
    }
    
}
