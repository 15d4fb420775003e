namespace QualaTec.Classes
{
    /// <summary>
    /// A baud rate item for cbBaudrate: id is the rate, baud what the list shows.
    /// </summary>
    public class CBaudrate
    {
        public int id { get; set; }
        public string baud { get; set; }

        public CBaudrate(int id, string baud)
        {
            this.id = id;
            this.baud = baud;
        }
    }
}
