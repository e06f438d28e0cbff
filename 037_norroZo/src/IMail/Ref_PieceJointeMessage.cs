/*
 * Maps the "piece_jointe_imessage" table, nesting a Ref_PieceJointe class table and setting which
 * fields are read-only.
 */
using RepMetier;

namespace norroZo.IMail
{
    class Ref_PieceJointeMessage : TRefTable
    {
        public Ref_PieceJointeMessage()
            : base("piece_jointe_imessage")
        {
            TypeInsWrite = TypeInsWrite.INDIF_MULTI;
            EvConstruction += ((sender, e) =>
            {
                new TClassTable(e.Parent, new Ref_PieceJointe());
                // Everything is set to READ first, so the next call opens only the four listed
                // fields.
                e.Parent.Comportement.ForceAll(RepCommon.TypeRW.READ);
                e.Parent.Comportement.Force(RepCommon.TypeRW.INDIF, "no_piece_jointe_imessage", "no_imessage", "no_piece_jointe", "nom");

            });
            EvAddNewClassTable += ((sender, e) =>
            {
                // A new row takes its "nom" from the first entry of e.Champs.
                e.ClassTable["nom"] = e.Champs[0];
            });
        }
    }
}
