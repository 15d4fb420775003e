namespace QualaTec.Classes
{
    /// <summary>
    /// A print direction item for cbArahCetak: id is the EPL2 Z value, name what the list shows.
    /// </summary>
    public class CDirection
    {
        public string id { get; set; }
        public string name { get; set; }

        public CDirection(string id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
