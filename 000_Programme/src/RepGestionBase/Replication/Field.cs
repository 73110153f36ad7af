namespace RepGestionBase.Replication
{
    /// <summary>
    /// Colonne et valeur d'une instruction
    /// </summary>
    public class Field
    {
        public readonly string Name;
        public object Value;

        public Field(string Name, object Value)
        {
            this.Name = Name;
            this.Value = Value;
        }
    }
}
