/*
 * Exposes an enum combo box's value as a caller-supplied array whose first element is an
 * InfoParam, copying that InfoParam's Donnee into the base control on set and back from it on get.
 */
using System;
using AvTextBox;
using ralrifen_Referencier.Common;

namespace Referencier.Objects
{
    public class SEnum : AvRControlComboBoxEnum
    {
        object[] _Data;
        public SEnum()
            : base()
        {
        }
        public SEnum(Type Enum)
            : base(Enum)
        {
        }
        public override object Donnee
        {
            get
            {
                // With no stored array, null is returned and nothing is copied back.
                if (_Data != null)
                {
                    object[] objs = (object[])base.Donnee;
                    ((InfoParam)_Data[0]).Donnee = objs[0];
                }
                return _Data;
            }
            set
            {
                _Data = (object[])value;
                if (_Data != null)
                {
                    object[] param = (object[])base.Donnee;
                    // The base's array is edited, then reassigned so the base receives it.
                    param[0] = ((InfoParam)_Data[0]).Donnee;
                    base.Donnee = param;
                }
            }
        }
    }
}
