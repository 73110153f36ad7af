namespace VegaControl.Block
{
    /// <summary>
    /// Bouton titre d'une section (TitreInfo : son explication en bulle)
    /// </summary>
    public class VChoixBouton : VButton
    {
        private string _TitreInfo = "";

        public string TitreInfo
        {
            get { return _TitreInfo; }
            set
            {
                _TitreInfo = value ?? "";
                _Bulle.SetToolTip(this, _TitreInfo);
            }
        }

        private readonly System.Windows.Forms.ToolTip _Bulle = new System.Windows.Forms.ToolTip();
    }
}
