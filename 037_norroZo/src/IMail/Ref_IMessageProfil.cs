using System;
using RepCommon;
using RepMetier;
using RepGestionBase;

namespace norroZo.IMail
{
  //internal = visible uniquement depuis cette DLL (pas depuis Grapi par exemple)
  //ajouter le mot-clef 'public' si vous souhaitez le rendre accessible
  internal class Ref_IMessageProfil : TRefTable
  {
    /// <summary>
    /// Table de référence des... mails par profil.
    /// </summary>
    public Ref_IMessageProfil() : base("imessageprofil") {

      // Each message-profile link pulls in the profile table it points to.
      EvConstruction += delegate(object sender, EventArgsConstruction e) {
        //Le message est toujours associé à un profil (serveur de mails)
        new TClassTable(e.Parent, new Ref_Profil());

        e.Parent.Comportement.ForceAll(TypeRW.Systeme);
        e.Parent.Comportement.Force(TypeRW.Write, "no_imessageprofil", "no_profil", "no_imessage", "shown", "directory", "date_modified");
      };

      // Only three values are read from Champs; the modification date is always stamped with the
      // local time of insertion.
      EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e) {
        e.ClassTable["no_profil"] = e.Champs[0];
        e.ClassTable["shown"] = e.Champs[1];
        e.ClassTable["directory"] = e.Champs[2];
        e.ClassTable["date_modified"] = DateTime.Now;
      };

    }
  }
}
