/*
 * Works like SNumeric but with a text box. Setting Donnee shows the InfoParam's value from the
 * array's first element, and each read copies the box's value back into that InfoParam.
 */
using Listes;
using mellaNia.Common;
using System.Windows.Forms;

namespace Referencier.Objects
{
    public class SText : EditBoxSaisie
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
