/*
 * Lets the numeric editor edit an InfoParam held as the first element of an object[]. Setting
 * Donnee loads the parameter's value, and every read writes the edited value back into the
 * parameter before returning the same array.
 */
using System.Windows.Forms;
using AvTextBox;
using Listes;
using mellaNia.Common;

namespace Referencier.Objects
{
    public class SNumeric : AvRControlNumerique
    {
        private object[] _Data;

        public override object Donnee
        {
            get
            {
                if (_Data != null)
                {
                    ((InfoParam)_Data[0]).Donnee = base.Donnee;
                }
                return _Data;
            }

            set
            {
                _Data = (object[])value;
                if (_Data != null)
                {
                    base.Donnee = ((InfoParam)_Data[0]).Donnee;
                }
            }
        }
    }
}
