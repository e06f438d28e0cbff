/*
 * Defines two ACode variants that differ only in construction. Each installs a single
 * AutoCodeBarres generator with its mask and default code type: BCode for member barcodes with a
 * mask starting 28, and PCode for point-flottant barcodes with a mask starting 27 and the alias
 * acode.
 */
using RepGestionSQL;
using RepGestionBase.Replication;

using RepCommon;
using RepCommon.TInstruction;
using GestionBase.ClassWrite.StuctureTable;


namespace GestionBase.ClassWrite
{
    public class BCodes : TClassWrites<BCode>
    {
    }

    public class BCode : ACode
    {
        public BCode()
        {
            base._AutoCalCul = new AutoCalCul[1] { new AutoCodeBarres("28<id>______<key>", TTypeDeCode.CodeBarreMembre, TTypeDeCode.CodeActivation) };
            base._C_Type = (int)TTypeDeCode.CodeBarreMembre;
        }

        /// <summary>
        /// The as cast yields null if slot 0 has been replaced by another AutoCalCul type.
        /// </summary>
        public AutoCodeBarres AutoCodeBarres { get { return base._AutoCalCul[0] as AutoCodeBarres; } }
    }

    public class PCode : ACode
    {
        public PCode()
        {
            base._AutoCalCul = new AutoCalCul[1] { new AutoCodeBarres("27<id>______<key>", TTypeDeCode.CodeBarrePointFlottant) };
            base._C_Type = (int)TTypeDeCode.CodeBarrePointFlottant;

            AliasTable = "acode";
        }

        public AutoCodeBarres AutoCodeBarres { get { return base._AutoCalCul[0] as AutoCodeBarres; } }
    }

}
