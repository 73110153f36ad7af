/*
 * Shows an error balloon on a control when constructed. Close hides the balloon and disposes the
 * tooltip.
 */
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Bulle d'erreur posée sur un contrôle dont la saisie est incorrecte
    /// </summary>
    public class VCtrlHotSpot
    {
        private readonly ToolTip _Bulle = new ToolTip { IsBalloon = true, ToolTipIcon = ToolTipIcon.Error };
        private readonly Control _Controle;

        public VCtrlHotSpot(Control Controle, int NoMessage)
        {
            _Controle = Controle;
            // Without a window handle no balloon is shown, but Close still runs.
            if (Controle.IsHandleCreated)
                _Bulle.Show("Saisie obligatoire ou incorrecte", Controle, 10, Controle.Height / 2);
        }

        public void Close()
        {
            _Bulle.Hide(_Controle);
            _Bulle.Dispose();
        }
    }
}
