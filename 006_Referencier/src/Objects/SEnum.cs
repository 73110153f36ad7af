/*
 * Adapts the enum combo box to edit an InfoParam carried as the first element of an object[]. The
 * base combo works on its own array, whose first element is the enum value. Reading Donnee copies
 * the combo's value into the InfoParam as T, and writing loads the InfoParam's value into the
 * combo.
 */
using System;
using System.Windows.Forms;
using AvTextBox;
using Listes;
using mellaNia.Common;

namespace Referencier.Objects
{
    public class SEnum<T> : AvRControlComboBoxEnum
    {
        private object[] _Data;

        public SEnum() : base() { }

        public SEnum(Type Enum)
            : base(Enum)
        { 
        }

        public override object Donnee
        {
            get
            {
                if (_Data != null)
                {
                    object[] GARO = (object[])base.Donnee;
                    // A failed cast, such as a value not of type T, is swallowed and leaves the
                    // stored value as it was.
                    try
                    {
                        ((InfoParam)_Data[0]).Donnee = ((T)GARO[0]);
                    }
                    catch { }
                }
                return _Data;
            }

            set
            {
                _Data = (object[])value;
                if (_Data != null)
                {
                    object[] GARO = (object[])base.Donnee;
                    try
                    {
                        GARO[0] = ((T)((InfoParam)_Data[0]).Donnee);
                    }
                    catch { }
                    base.Donnee = GARO;
                }
            }
        }
    }
}
