using RepCommon;
using RepMetier;
using RepGestionBase;

namespace norroZo.IMail
{
  //internal = visible uniquement depuis cette DLL (pas depuis Grapi par exemple)
  //ajouter le mot-clef 'public' si vous souhaitez le rendre accessible
  internal class Ref_Profil : TRefTable
  {
    /// <summary>
    /// Table de référence des profils serveurs mails
    /// </summary>
    public Ref_Profil() : base("profil", TypeRW.Read) {
      EvConstruction += delegate(object sender, EventArgsConstruction e) {
        // This table is always opened read-only; only the profile number and user are exposed.
        e.Parent.Comportement.ForceAll(TypeRW.Systeme);
        //comportement général
        e.Parent.Comportement.Force(TypeRW.Read, "no_profil", "utilisateur");
      };

      // Champs order is no_profil then utilisateur.
      EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e) {
        e.ClassTable["no_profil"] = e.Champs[0];
        e.ClassTable["utilisateur"] = e.Champs[1];
      };
    }
  }
}
